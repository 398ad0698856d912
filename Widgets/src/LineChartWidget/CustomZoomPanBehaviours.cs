/*
 * Turns touches on a chart into left or right swipe notifications instead of letting the chart pan
 * or zoom. The constructor switches off panning, zooming, selection zooming and double-tap, and
 * creates the subject. OnTouchDown records the start point, and OnTouchUp compares the end point
 * with it. A gesture that counts pushes a Direction through the subject, and subscribers receive
 * it via PerformedSwipe. On phones, a swipe counts only when it ends in an upper band of the
 * screen.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ByMeLib;
using static ByMeLib.Constants;
using Comm.Common;
using Syncfusion.SfChart.XForms;

namespace Widgets.LineChartWidget
{
    public class CustomZoomPanBehaviours : ChartZoomPanBehavior
    {
        private float _startXCoordinate;
        private float _startYCoordinate;
        /// <summary>
        /// Hot subject; subscribers only see swipes raised after they subscribe.
        /// </summary>
        private readonly Subject<Direction> _swipeSubject;
        public IObservable<Direction> PerformedSwipe => _swipeSubject.AsObservable();

        /// <summary>
        /// The minimum horizontal travel is a tenth of the device width, computed once per
        /// instance; on a device 400 units wide a swipe must move more than 40.
        /// </summary>
        private readonly int _deltaSwipe = (int)(UIMeasure.DeviceWidth / 10);
        public CustomZoomPanBehaviours()
        {
            EnablePanning = false;
            EnableZooming = false;
            EnableSelectionZooming = false;
            EnableDoubleTap = false;
            _swipeSubject = new Subject<Direction>();
        }

        /// <summary>
        /// If the base call throws, the exception is traced and the start coordinates keep their
        /// values from the previous gesture.
        /// </summary>
        protected override void OnTouchDown(float pointX, float pointY)
        {
            try
            {
                base.OnTouchDown(pointX, pointY);
                _startXCoordinate = pointX;
                _startYCoordinate = pointY;
            }
            catch (Exception e)
            {
                e.TraceException();
            }
        }

        protected override void OnTouchUp(float pointX, float pointY)
        {
            base.OnTouchUp(pointX, pointY);

            // The horizontal travel must beat the threshold while the vertical drift stays under a
            // fifth of the screen height, so only mostly horizontal drags qualify.
            var isDeltaAboveThreeCheck = Math.Abs(pointX - _startXCoordinate) > _deltaSwipe;
            var isDeltaBelowOneFifthScreen = Math.Abs(pointY - _startYCoordinate) < UIMeasure.DeviceHeight / 5;
            if (isDeltaAboveThreeCheck && isDeltaBelowOneFifthScreen)
            {
                // Limit the swipe control on charts only in the area of line chart header 
                if (UIMeasure.DeviceType == DeviceType.Phone)
                {
                    // Band height worked out: with DeviceHeight 800, Chart.Height 300 and
                    // ScaleValue 2 it is (128 + 100) / 2 = 114, so a touch-up below y 114 is
                    // ignored.
                    var visibleZoneHeight = (UIMeasure.DeviceHeight * 0.16 + Chart.Height / 3) / UIMeasure.ScaleValue;
                    if (pointY < visibleZoneHeight)
                    {
                        // Because the threshold check already required a non-zero horizontal move,
                        // exactly one of the two directions fires here.
                        if (pointX > _startXCoordinate)
                        {
                            _swipeSubject.OnNext(Direction.Right);
                        }
                        else if (pointX < _startXCoordinate)
                        {
                            _swipeSubject.OnNext(Direction.Left);
                        }
                    }
                }
                else
                {
                    if (pointX > _startXCoordinate)
                    {
                        _swipeSubject.OnNext(Direction.Right);
                    }
                    else if (pointX < _startXCoordinate)
                    {
                        _swipeSubject.OnNext(Direction.Left);
                    }
                }
            }
        }
    }
}
