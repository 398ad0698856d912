/*
 * Swaps the Forms chart's vertical line annotations on the native Syncfusion chart for
 * CustomAnnotation objects that draw a gradient. At construction it subscribes to the chart's
 * annotation collection and replaces each VerticalLineAnnotation already present, in place by
 * index. Annotations added later are replaced one at a time in ChartAnnotations_CollectionChanged.
 * Both paths take their gradient colours from GetColorsFromChart, which picks either a fixed dark
 * colour or the two colours the trackball behaviour is currently using.
 */
using Com.Syncfusion.Charts;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Widgets.LineChartWidget;
using Android.Graphics;

namespace AndroidLibrary.LineAnnotationManager
{
    public class LineAnnotationManager
    {
        private readonly ByMeLineChart _byMeLineChart;
        private readonly SfChart _nativeChart;
        
        /// <summary>
        /// Used for both ends of the gradient whenever the Forms annotation has a concrete
        /// FillColor.
        /// </summary>
        private static readonly Color ExternalLineAnnotationDefaultColor = Android.Graphics.Color.ParseColor("#FF212121");

        public LineAnnotationManager(ByMeLineChart byMeLineChart, SfChart nativeChart)
        {
            _byMeLineChart = byMeLineChart;
            _nativeChart = nativeChart;
            HandleFirstInitialization();
        }

        private void HandleFirstInitialization()
        {
            var itemsSource = _byMeLineChart.ItemsSource;
            if (itemsSource != null)
            {
                itemsSource.CollectionChanged += ItemsSource_CollectionChanged;
            }
            // The subscription is made before the loop, so annotations added from now on are
            // caught by the handler while existing ones are handled below.
            _byMeLineChart.ChartAnnotations.CollectionChanged += ChartAnnotations_CollectionChanged;
            // Replacement goes by index, so the native Annotations list is expected to hold the
            // same items in the same order as ChartAnnotations. RemoveAt followed by Insert keeps
            // each replaced annotation at its original position.
            for (int i = 0; i < _byMeLineChart.ChartAnnotations.Count; i++)
            {
                var item = _byMeLineChart.ChartAnnotations[i];
                var formAnnotation = item as Syncfusion.SfChart.XForms.VerticalLineAnnotation;
                
                if (formAnnotation != null)
                {
                    var (color1, color2) = GetColorsFromChart(formAnnotation);

                    var arrowedAnnotation = new CustomAnnotation(_nativeChart, color1, color2);
                    arrowedAnnotation.PopulateCustomAnnotationFromLineAnnotation(formAnnotation);
                    _nativeChart.Annotations.RemoveAt(i);
                    _nativeChart.Annotations.Insert(i, arrowedAnnotation);
                }
            }
        }

        private void ChartAnnotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {


            // Only the first new item is looked at. Null event args, removals and resets are
            // ignored.
            if (e?.NewItems?.Count > 0)
            {
                var item = e.NewItems[0] as Syncfusion.SfChart.XForms.VerticalLineAnnotation;
                if (item != null)
                {
                    // Finds the native annotation the renderer already made for this Forms item,
                    // so it can be removed and only the custom one is drawn.
                    var nativeAnnotation = Syncfusion.SfChart.XForms.Droid.SfChartRenderer.GetNativeObject(typeof(Syncfusion.SfChart.XForms.VerticalLineAnnotation), item) as VerticalLineAnnotation;

                    // The native chart is resolved from the item's own Chart rather than from
                    // _nativeChart.
                    var nativeChart = Syncfusion.SfChart.XForms.Droid.SfChartRenderer.GetNativeObject(typeof(Syncfusion.SfChart.XForms.SfChart), item.Chart) as SfChart;

                    nativeChart?.Annotations.Remove(nativeAnnotation);

                    var (color1, color2) = GetColorsFromChart(item);

                    var annotation = new CustomAnnotation(nativeChart, color1, color2);

                    annotation.PopulateCustomAnnotationFromLineAnnotation(item);


                    // When no native chart is found, the custom annotation is built but never
                    // added.
                    if (nativeChart == null)
                    {
                        return;
                    }
                    nativeChart.Annotations.Add(annotation);
                }
            }
        }
        /// <summary>
        /// Subscribed in HandleFirstInitialization but does nothing.
        /// </summary>
        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private Tuple<Color, Color> GetColorsFromChart(Syncfusion.SfChart.XForms.VerticalLineAnnotation lineAnnotation)
        {
            Xamarin.Forms.Color formColor = lineAnnotation.FillColor;
            // Xamarin.Forms Color.Default has -1 components, so this is true only for a concrete
            // FillColor. For example, red gives (1,0,0) and both ends become #FF212121, while
            // Default takes the trackball colours.
            bool isDefaultExternalLineAnnotationColor = formColor.R != -1 && formColor.G != -1 && formColor.B != -1;

            var _currentColors = _byMeLineChart.CustomTrackballBehavior.CurrentUsedColors;

            // ParseColor only accepts colour strings such as #RRGGBB or #AARRGGBB, so the string
            // form of each CurrentUsedColors item must be one of these or ParseColor throws.
            var color1 = (isDefaultExternalLineAnnotationColor ? LineAnnotationManager.ExternalLineAnnotationDefaultColor :
                           Android.Graphics.Color.ParseColor(_currentColors.Item1.ToString()));
            var color2 = (isDefaultExternalLineAnnotationColor ? LineAnnotationManager.ExternalLineAnnotationDefaultColor :
                            Android.Graphics.Color.ParseColor(_currentColors.Item2.ToString()));

            return new Tuple<Color, Color>(color1, color2);
        }

    }
}
