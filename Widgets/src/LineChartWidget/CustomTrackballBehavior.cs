/*
 * Draws a tap-driven tracker on a Syncfusion chart: a vertical line, an SVG marker and a value
 * label, placed as annotations at the data point nearest a tap, with a companion line and marker
 * kept alongside the main ones. OnTouchDown stores the start x, checks the plot area and finds the
 * nearest point and its series colours through IChartDependencyService. OnTouchUp then either adds
 * and positions the annotations, or removes them when the finger moved sideways more than a tenth
 * of the device width. MoveAnnotations converts the point to pixel coordinates with separate iOS
 * and Android geometry; the marker's PaintSurface handler also calls it after every repaint. On
 * iOS the chart's annotations are cleared on touch down and these ones removed while dragging.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib;
using Comm.Common;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using Syncfusion.SfChart.XForms;
using Widgets.Common;
using Widgets.SVGs;
using Xamarin.Essentials;
using Xamarin.Forms;
using static ByMeLib.Constants;

namespace Widgets.LineChartWidget
{
    public class CustomTrackballBehavior : ChartTrackballBehavior
    {
        /// <summary>
        /// Colour of the companion marker, of the main marker until series colours are known, and
        /// of both lines on iOS.
        /// </summary>
        public static readonly SKColor ExternalLineAnnotationDefaultColor = Color.FromHex("#FF212121").ToSKColor();

        /// <summary>
        /// Colour pair of the tapped point's series from GetSerieColor; Item1 paints the main
        /// marker at its next repaint.
        /// </summary>
        public Tuple<SKColor, SKColor> CurrentUsedColors { get; private set; }

        const float LineDividerRespectMapMarker = 4.95f;
        const float AlmostDouble = 1.8f;
        /// <summary>
        /// Width and height requested for both marker canvases.
        /// </summary>
        const int MapMarkerDimensionRequest = 55;

        /// <summary>
        /// Horizontal travel between touch down and up above which the tap counts as a swipe, e.g.
        /// a 400-wide device gives 40.
        /// </summary>
        readonly int _deltaSwipe;
        readonly LineAnnotation _line;
        readonly LineAnnotation _lineTransparent;
        /// <summary>
        /// Reassigned by every CreateMapMarker call; after the constructor it holds the main
        /// marker, whose CanvasSize drives all offsets in MoveAnnotations.
        /// </summary>
        ByMeSkCanvasView _mapMarker;
        readonly ViewAnnotation _viewAnnotationMapMarker;
        readonly ViewAnnotation _viewAnnotationMapMarkerTransparent;
        readonly TextAnnotation _label;
        /// <summary>
        /// Nearest point from the last touch down; null if that point is not a ChartDataModel or
        /// lookup failed.
        /// </summary>
        ChartDataModel _dataPoint;
        /// <summary>
        /// Whether the last touch down fell inside the plot area; OnTouchUp shows annotations only
        /// when true.
        /// </summary>
        bool _isContainAxis;
        readonly SKSvg _svgMarker;
        float _startXCoordinate;

        public CustomTrackballBehavior()
        {
            _deltaSwipe = (int)(Constants.UIMeasure.DeviceWidth / 10);

            // Without the SVG the constructor stops here, leaving every annotation field null and
            // the trackball modes below unset.
            _svgMarker = SvgLoader.Instance.Load("EN_Cursore", false);

            if (_svgMarker == null)
                return;

            //VIEW ANNOTATION TRANSPARENT
            _viewAnnotationMapMarkerTransparent = new ViewAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Pixel,
                VerticalAlignment = ChartAnnotationAlignment.Center,
                HorizontalAlignment = ChartAnnotationAlignment.Center
            };
            ByMeSkCanvasView mapMarkerTransparent = CreateMapMarker(true);
            mapMarkerTransparent.HeightRequest = MapMarkerDimensionRequest;
            mapMarkerTransparent.WidthRequest = MapMarkerDimensionRequest;
            _viewAnnotationMapMarkerTransparent.View = mapMarkerTransparent;

            //VIEW ANNOTATION
            _viewAnnotationMapMarker = new ViewAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Pixel,
                VerticalAlignment = ChartAnnotationAlignment.Center,
                HorizontalAlignment = ChartAnnotationAlignment.Center
            };
            _mapMarker = CreateMapMarker();
            _mapMarker.HeightRequest = MapMarkerDimensionRequest;
            _mapMarker.WidthRequest = MapMarkerDimensionRequest;
            _viewAnnotationMapMarker.View = _mapMarker;

            //LINE ANNOTATION
            _line = new VerticalLineAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Pixel,
                StrokeWidth = 11.111112f
            };

            //LINE TRANSPARENT ANNOTATION
            _lineTransparent = new VerticalLineAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Pixel,
                StrokeWidth = 20
            };

            // On Android only the companion line's fill is set; the main line keeps the library's
            // default colours.
            if (DeviceInfoMobile.IsIOS)
            {
                _line.FillColor = ExternalLineAnnotationDefaultColor.ToFormsColor();
                _line.StrokeColor = ExternalLineAnnotationDefaultColor.ToFormsColor();

                _lineTransparent.FillColor = ExternalLineAnnotationDefaultColor.ToFormsColor();
                _lineTransparent.StrokeColor = ExternalLineAnnotationDefaultColor.ToFormsColor();
            }
            else
            {//Android
                _lineTransparent.FillColor = Color.Red;
            }

            //Label annotation
            _label = new CustomTextAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Pixel,
                LabelStyle = new ChartAnnotationLabelStyle
                {
                    TextColor = Color.White,
                    FontSize = (float)Constants.UIMeasure.SmallFontSize_Default
                }
            };

            LabelDisplayMode = TrackballLabelDisplayMode.FloatAllPoints;
            ActivationMode = ChartTrackballActivationMode.SingleTap;
        }

        /// <summary>
        /// The colour is read at paint time, so a new CurrentUsedColors shows only after the canvas
        /// repaints. The companion variant always uses the default colour and its own offset and
        /// border ratios.
        /// </summary>
        ByMeSkCanvasView CreateMapMarker(bool isTransparent = false)
        {
            _mapMarker = new ByMeSkCanvasView();
            _mapMarker.PaintSurface += (s, a) =>
            {
                SKImageInfo info = a.Info;
                SKCanvas canvas = a.Surface.Canvas;
                canvas.Clear();

                var paint = new SKPaint();

                // Uses the shorter side so the square marker fits the canvas.
                int size = Math.Min(info.Width, info.Height);
                SKColor chartMarkerColor = isTransparent || CurrentUsedColors == null ? ExternalLineAnnotationDefaultColor : CurrentUsedColors.Item1;

                float circleYOffsetRatio = isTransparent ? 1.15f : 0.8f;
                float circleYBorderRatio = isTransparent ? 0.8f : 1.0f;

                SkiaUtil.DrawPreloadedSvg(canvas, paint, _svgMarker,
                    chartMarkerColor, 
                    size, info, circleYBorderRatio, circleYOffsetRatio);

                // Repositions all annotations after each paint, using the now-known CanvasSize of
                // the main marker.
                MoveAnnotations();
                return;
            };
            return _mapMarker;
        }

        /// <summary>
        /// Base move handling is not called; on Android dragging changes nothing, on iOS all five
        /// annotations disappear until touch up.
        /// </summary>
        protected override void OnTouchMove(float pointX, float pointY)
        {
            if (DeviceInfoMobile.IsIOS)
            {
                //disattivo la marker e la label mentre faccio lo slide delle coordinate della trackball
                if (Chart.ChartAnnotations.Contains(_viewAnnotationMapMarkerTransparent))
                    Chart.ChartAnnotations.Remove(_viewAnnotationMapMarkerTransparent);

                if (Chart.ChartAnnotations.Contains(_viewAnnotationMapMarker))
                    Chart.ChartAnnotations.Remove(_viewAnnotationMapMarker);

                if (Chart.ChartAnnotations.Contains(_label))
                    Chart.ChartAnnotations.Remove(_label);

                if (Chart.ChartAnnotations.Contains(_lineTransparent))
                    Chart.ChartAnnotations.Remove(_lineTransparent);

                if (Chart.ChartAnnotations.Contains(_line))
                    Chart.ChartAnnotations.Remove(_line);
            }
        }

        /// <summary>
        /// Empty override so a double tap does nothing.
        /// </summary>
        protected override void DoubleTap(float pointX, float pointY) { }

        protected override void OnTouchDown(float pointX, float pointY)
        {
            try
            {
                base.OnTouchDown(pointX, pointY);

                if (DeviceInfoMobile.IsIOS)
                {
                    // Clears every annotation on the chart, not only the ones managed here.
                    Chart.ChartAnnotations.Clear();
                }

                // Saved to measure swipe distance in OnTouchUp.
                _startXCoordinate = pointX;

                /* prima controllavo se il tap fosse avvenuto all'interno della plot area e poi 
                 * prendevo il punto */
                _isContainAxis = DependencyService.Get<IChartDependencyService>().IsTouchedInPlotArea(pointX, pointY, Chart);

                if (!_isContainAxis)
                    return;

                /* prendo un punto da mostrare nella trackball e controllo se e' della mia serie */
                _dataPoint = DependencyService.Get<IChartDependencyService>().GetNearestPoints(pointX, pointY, Chart) as ChartDataModel;
                if (_isContainAxis)
                {
                    // Matches the series by the point's StrokeColor.
                    CurrentUsedColors = GetSerieColor(_dataPoint);
                }
            }
            catch (Exception ex)
            {
                ex.TraceException();
                // Reset so the following OnTouchUp does not try to show annotations.
                _dataPoint = null;
                _isContainAxis = false;
            }
        }

        /// <summary>
        /// The companion marker, label and companion line are added once; the main line and marker
        /// are removed and re-added so they always sit after the others in the collection.
        /// </summary>
        protected void AddAnnotation()
        {
            if (!Chart.ChartAnnotations.Contains(_viewAnnotationMapMarkerTransparent))
                Chart.ChartAnnotations.Add(_viewAnnotationMapMarkerTransparent);

            if (!Chart.ChartAnnotations.Contains(_label))
                Chart.ChartAnnotations.Add(_label);

            if (!Chart.ChartAnnotations.Contains(_lineTransparent))
                Chart.ChartAnnotations.Add(_lineTransparent);

            if (Chart.ChartAnnotations.Contains(_line))
                Chart.ChartAnnotations.Remove(_line);

            Chart.ChartAnnotations.Remove(_viewAnnotationMapMarker);

            Chart.ChartAnnotations.Add(_viewAnnotationMapMarker);
            Chart.ChartAnnotations.Add(_line);
        }

        /// <summary>
        /// Removes all five annotations, skipping any not present.
        /// </summary>
        protected void RemoveAnnotation()
        {
            if (Chart.ChartAnnotations.Contains(_viewAnnotationMapMarkerTransparent))
                Chart.ChartAnnotations.Remove(_viewAnnotationMapMarkerTransparent);

            if (Chart.ChartAnnotations.Contains(_viewAnnotationMapMarker))
                Chart.ChartAnnotations.Remove(_viewAnnotationMapMarker);

            if (Chart.ChartAnnotations.Contains(_label))
                Chart.ChartAnnotations.Remove(_label);

            if (Chart.ChartAnnotations.Contains(_lineTransparent))
                Chart.ChartAnnotations.Remove(_lineTransparent);

            if (Chart.ChartAnnotations.Contains(_line))
                Chart.ChartAnnotations.Remove(_line);
        }

        /// <summary>
        /// Example: down at x 100, up at 150, threshold 40: delta 50 counts as a swipe and hides
        /// everything. A short tap inside the plot area shows and moves annotations; a short tap
        /// outside leaves them as they were.
        /// </summary>
        protected override void OnTouchUp(float pointX, float pointY)
        {
            base.OnTouchUp(pointX, pointY);

            var delta = Math.Abs(pointX - _startXCoordinate);
            bool forceRemove = delta > _deltaSwipe;

            try
            {
                if (_isContainAxis && !forceRemove)
                {
                    AddAnnotation();
                    MoveAnnotations();
                }
                else if (forceRemove)
                {
                    RemoveAnnotation();
                }
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }

            if (DeviceInfoMobile.IsIOS)
            {
                // Forces the main marker to repaint in the new series colour; its PaintSurface
                // then repositions everything again.
                _mapMarker?.InvalidateSurface();
            }
        }

        /// <summary>
        /// X comes from the point's index on a category axis or from its date otherwise; lines run
        /// from the bottom of the visible secondary range to just below the point, markers centre
        /// on it, and the label sits above.
        /// </summary>
        void MoveAnnotations()
        {
            DoubleRange axisRange = DependencyService.Get<IChartDependencyService>().SecondaryVisibleRange(Chart);
                
            // Lower end of the visible secondary range, used as the foot of both lines.
            double position = axisRange.Start;
            double yData;

            if (Chart.PrimaryAxis is CategoryAxis)
            {
                // Stays NaN if no series contains the point; if several do, the last match wins.
                double index = double.NaN;

                foreach (var item in Chart.Series)
                {
                    // Series whose ItemsSource is not an ObservableCollection<ChartDataModel> are
                    // skipped.
                    var series = item.ItemsSource as ObservableCollection<ChartDataModel>;

                    if (series != null && series.Contains(_dataPoint))
                    {
                        index = series.IndexOf(_dataPoint);
                    }
                }

                _lineTransparent.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(index));
                _line.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(index));

                _viewAnnotationMapMarker.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(index));
                _viewAnnotationMapMarkerTransparent.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(index));

                _label.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(index));
            }
            else
            {
                // The date-time axis takes the point's period-truncated Date as an OLE Automation
                // date, so a daily point at 14:30 lands on midnight.
                _lineTransparent.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(_dataPoint.Date.ToOADate()));
                _line.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(_dataPoint.Date.ToOADate()));

                _viewAnnotationMapMarker.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(_dataPoint.Date.ToOADate()));
                _viewAnnotationMapMarkerTransparent.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(_dataPoint.Date.ToOADate()));

                _label.X1 = Chart.ValueToPoint(Chart.PrimaryAxis, Convert.ToDouble(_dataPoint.Date.ToOADate()));
            }


            // The main line's X2 is set only in the Android branch.
            _lineTransparent.X2 = _line.X1;

            // Pixel y grows downward, so adding an offset ends a line below the point. Phone
            // example: marker height 110 at density 2 gives 110/3.9 ≈ 28.2 for the companion line
            // and 110/4.1 ≈ 26.8 for the main line; tablets use 0.25 and 0.4 of the height.
            if (DeviceInfoMobile.IsIOS)
            {
                yData = _dataPoint.YValue;

                _lineTransparent.Y1 = Chart.ValueToPoint(Chart.SecondaryAxis, position);
                _line.Y1 = Chart.ValueToPoint(Chart.SecondaryAxis, position);
                _lineTransparent.Y2 = Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.Tablet ?
                    Chart.ValueToPoint(Chart.SecondaryAxis, yData) + _mapMarker.CanvasSize.Height * .25 :
                    Chart.ValueToPoint(Chart.SecondaryAxis, yData) + (_mapMarker.CanvasSize.Height / (1.95f * DeviceDisplay.MainDisplayInfo.Density));
                _line.Y2 = Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.Tablet ?
                    Chart.ValueToPoint(Chart.SecondaryAxis, yData) + _mapMarker.CanvasSize.Height * .4 :
                    Chart.ValueToPoint(Chart.SecondaryAxis, yData) + (_mapMarker.CanvasSize.Height / 4.1f);
            }
            else//android
            {
                // Android rounds to two decimals and ends both lines height/2.1 below the point,
                // e.g. 110 gives about 52.4.
                yData = Math.Round(_dataPoint.YValue, 2);

                _lineTransparent.Y1 = Chart.ValueToPoint(Chart.SecondaryAxis, position);
                _lineTransparent.Y2 = Chart.ValueToPoint(Chart.SecondaryAxis, yData) + _mapMarker.CanvasSize.Height / 2.1f;

                _line.X2 = _line.X1;

                _line.Y1 = Chart.ValueToPoint(Chart.SecondaryAxis, position);
                _line.Y2 = Chart.ValueToPoint(Chart.SecondaryAxis, yData) + _mapMarker.CanvasSize.Height / 2.1f;
            }

            // Markers are centre-aligned, so their centre sits exactly on the point.
            _viewAnnotationMapMarker.Y1 = Chart.ValueToPoint(Chart.SecondaryAxis, yData);
            _viewAnnotationMapMarkerTransparent.Y1 = Chart.ValueToPoint(Chart.SecondaryAxis, yData);

            // Label text and position are updated only when the chart is a ByMeLineChart.
            var lineChart = Chart as ByMeLineChart;

            if (lineChart != null)
            {
                // For example Value 3.14 and axis title T give "3.14 T".
                _label.Text = $"{_dataPoint.Value} {lineChart.SecondaryAxisTitle}";

                if (DeviceInfoMobile.IsIOS)
                {
                    _label.Y1 = Constants.UIMeasure.DeviceType == ByMeLib.DeviceType.Tablet ?
                                            Chart.ValueToPoint(Chart.SecondaryAxis, yData) - _mapMarker.CanvasSize.Height / 3 :
                                            Chart.ValueToPoint(Chart.SecondaryAxis, yData) - (_mapMarker.CanvasSize.Height / 4.1f);
                }
                else//android
                {
                    // Places the label 1.1 marker heights above the lower end of the main line.
                    _label.Y1 = _line.Y2 - (_mapMarker.CanvasSize.Height * 1.1);
                }

                // A fake point moves the label next to the marker: End-aligned text anchored half
                // a marker width to its right, at the marker's height.
                if (_dataPoint.IsFakePoint)
                {
                    _label.LabelStyle.HorizontalTextAlignment = ChartAnnotationAlignment.End;
                    _label.X1 = (double)_viewAnnotationMapMarker.X1 + (_mapMarker.CanvasSize.Width / 2);
                    _label.Y1 = (double)_viewAnnotationMapMarker.Y1;
                }
                else
                {
                    _label.LabelStyle.HorizontalTextAlignment = ChartAnnotationAlignment.Center;
                }
            }
        }

        /// <summary>
        /// Each entry of the chart's ItemsSource pairs a point list with two colours; the first
        /// entry where either colour equals the point's StrokeColor supplies the pair. With no
        /// match Find returns the default tuple, so both colours are default SKColor values; null
        /// comes back only for a null or empty source. A chart that is not a ByMeLineChart throws
        /// on the cast, which OnTouchDown's catch traces.
        /// </summary>
        Tuple<SKColor, SKColor> GetSerieColor(ChartDataModel dataPoint)
        {
            Tuple<SKColor, SKColor> retValue = null;
            List<(List<ChartDataModel>, SKColor, SKColor)> seriesOfPoints = ((ByMeLineChart)Chart).ItemsSource?.ToList();

            if (seriesOfPoints != null && seriesOfPoints.Any())
            {
                var foundSerie = seriesOfPoints.Find(serie => serie.Item2 == dataPoint.StrokeColor.ToSKColor() ||
                                                                serie.Item3 == dataPoint.StrokeColor.ToSKColor());
                retValue = Tuple.Create(foundSerie.Item2, foundSerie.Item3);
            }
            return retValue;
        }
    }
}
