using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Android
{
    public class NativeViewTests
    {
        /// <summary>
        /// A vertical line the chart shows is drawn on Android by the app's own gradient
        /// annotation, in the place of the plain native line.
        /// </summary>
        [Fact]
        public void AChartsVerticalLineIsDrawnByTheAppsOwnAnnotation()
        {
            var activity = new global::Android.App.Activity();
            Forms.Init(activity, null);
            var chart = new global::Widgets.LineChartWidget.ByMeLineChart();
            chart.ChartAnnotations.Add(new Syncfusion.SfChart.XForms.VerticalLineAnnotation { X1 = 3, FillColor = Color.Red });
            var native = new Com.Syncfusion.Charts.SfChart(activity);
            native.Annotations.Add(new Com.Syncfusion.Charts.VerticalLineAnnotation());

            new AndroidLibrary.LineAnnotationManager.LineAnnotationManager(chart, native);

            Assert.IsType<AndroidLibrary.LineAnnotationManager.CustomAnnotation>(Assert.Single(native.Annotations));
        }
    
        /// <summary>
        /// An icon tile for a native screen is the Forms tile hosted in a native container that
        /// holds the tile's renderer, sized 110 pixels square on a phone.
        /// </summary>
        [Fact]
        public void AnIconTileIsHostedInANativeContainer()
        {
            var activity = new global::Android.App.Activity();
            Forms.Init(activity, null);
            var viewModel = new global::Widgets.IconWidget.ViewModels.IconWidgetViewModel();

            var tile = new AndroidLibrary.DependencyServices.FormsViewCreator().CreateIconWidget(activity, viewModel, global::ByMeLib.DeviceType.mobile);

            Assert.Same(viewModel, tile.View.ViewModel);
            Assert.Same(Xamarin.Forms.Platform.Android.Platform.GetRenderer(tile.View).View, tile.GetChildAt(0));
            Assert.Equal(110, tile.LayoutParameters.Width);
        }
    }
}
