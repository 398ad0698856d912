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
    
        /// <summary>
        /// Once the app has started, a list that closes flushes its renderer's row cache: a view
        /// handed back afterwards gets a newly built cell.
        /// </summary>
        [Fact]
        public void AClosingListDropsTheRowsItsRendererCached()
        {
            new MobileByMe.Droid.MainApplication(IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer).OnCreate();
            var activity = new global::Android.App.Activity();
            var list = new global::Android.Widget.ListView(activity);
            var renderer = new AndroidLibrary.CustomRenderer.ByMeRowRenderer();
            var view = renderer.GetCell(new RoomRow { BindingContext = "Kitchen" }, null, list, activity);
            var built = RoomRow.Last;

            global::Widgets.Common.Utils.FastCellCache.FlushAllCaches();
            renderer.GetCell(new RoomRow { BindingContext = "Garage" }, view, list, activity);

            Assert.NotSame(built, RoomRow.Last);
            Assert.Equal("Kitchen", built.BindingContext);
        }

        /// <summary>
        /// A list whose scrolling is switched off leaves drags to its children and takes none.
        /// </summary>
        [Fact]
        public void ACollectionViewWithScrollingOffTakesNoDrag()
        {
            var activity = new global::Android.App.Activity();
            Forms.Init(activity, null);
            var list = new global::Widgets.ByMeCollectionView.ByMeCollectionView();
            var renderer = Assert.IsType<AndroidLibrary.CustomRenderer.ByMeCollectionViewRenderer>(
                Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(list, activity));
            var drag = new global::Android.Views.MotionEvent(global::Android.Views.MotionEventActions.Move, 10, 200);
            Assert.True(renderer.OnInterceptTouchEvent(drag));

            list.IsScrollEnabled = false;

            Assert.False(renderer.OnInterceptTouchEvent(drag));
            Assert.False(renderer.OnTouchEvent(drag));
        }

        /// <summary>
        /// On a numeric app entry the keyboard offers digits, and its Done key moves on to the
        /// next item.
        /// </summary>
        [Fact]
        public void ANumericEntryTakesDigitsAndDoneMovesOnToTheNextItem()
        {
            var activity = new global::Android.App.Activity();
            Forms.Init(activity, null);
            var entry = new global::Widgets.ByMeEntry.ByMeEntry { Keyboard = Keyboard.Numeric };
            bool movedOn = false;
            entry.OnNextItemAction += (s, e) => movedOn = true;
            var renderer = Assert.IsType<AndroidLibrary.CustomRenderer.ByMeEntryRenderer>(
                Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(entry, activity));

            Assert.Equal(global::Android.Text.InputTypes.ClassNumber, renderer.Control.InputType);
            renderer.Control.OnEditorAction(global::Android.Views.InputMethods.ImeAction.Done);
            Assert.True(movedOn);
        }

        /// <summary>
        /// A password app entry keeps its text hidden, with no suggestions offered.
        /// </summary>
        [Fact]
        public void APasswordEntryKeepsItsTextHidden()
        {
            var activity = new global::Android.App.Activity();
            Forms.Init(activity, null);
            var entry = new global::Widgets.ByMeEntry.ByMeEntry { IsPassword = true };
            var renderer = Assert.IsType<AndroidLibrary.CustomRenderer.ByMeEntryRenderer>(
                Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(entry, activity));

            Assert.Equal(global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationPassword
                | global::Android.Text.InputTypes.TextFlagNoSuggestions, renderer.Control.InputType);
        }
    }
}
