using System;
using System.Threading.Tasks;
using ByMeLib.Rows;
using Widgets.DragAndDropElements;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Android
{
    public class RendererTests
    {
        /// <summary>
        /// Two taps on a tile grid within a quarter second count as one double tap, not as taps.
        /// </summary>
        [Fact]
        public async Task TwoQuickTapsOnTheTileGridAreOneDoubleTap()
        {
            var activity = new global::Android.App.Activity();
            Forms.Init(activity, null);
            var grid = new DraggableGridView();
            int taps = 0;
            var doubleTap = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            grid.OnSingleClick += (s, e) => taps++;
            grid.OnDoubleClick += (s, e) => doubleTap.TrySetResult(true);

            var renderer = Assert.IsType<AndroidLibrary.CustomRenderer.DraggableGridViewRenderer>(
                Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(grid, activity));
            renderer.Control.PerformClick();
            renderer.Control.PerformClick();

            await doubleTap.Task.WaitAsync(TimeSpan.FromSeconds(5));
            await Task.Delay(300);
            Assert.Equal(0, taps);
        }
    
        sealed class RoomRow : ByMeRow
        {
            public static RoomRow Last;
            public RoomRow() { Last = this; }
            protected override void InitializeCell() { }
        }

        /// <summary>
        /// A row view the list hands back for reuse keeps the cell built for it, which then shows
        /// the next item.
        /// </summary>
        [Fact]
        public void ARowViewHandedBackForReuseShowsTheNextItem()
        {
            var activity = new global::Android.App.Activity();
            var list = new global::Android.Widget.ListView(activity);
            var renderer = new AndroidLibrary.CustomRenderer.ByMeRowRenderer();

            var view = renderer.GetCell(new RoomRow { BindingContext = "Kitchen" }, null, list, activity);
            var built = RoomRow.Last;
            Assert.True(built.IsInitialized);

            Assert.Same(view, renderer.GetCell(new RoomRow { BindingContext = "Garage" }, view, list, activity));
            Assert.Equal("Garage", built.BindingContext);
        }
    }
}
