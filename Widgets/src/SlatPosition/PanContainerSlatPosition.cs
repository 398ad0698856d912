/*
 * Drags a view along a quarter-circle arc of fixed radius, between 0 and 90 degrees. Settings
 * places it at a start angle. During a pan, the finger offset is turned into an angle, and only
 * the child Content is translated. On completion, that offset is folded into the container's own
 * translation and the child is reset. Notifywidget receives the current and start angles in
 * degrees.
 */
using System;
using Xamarin.Forms;

namespace Widgets.SlatPosition
{
    public class PanContainerSlatPosition : ByMeContentView
    {
        /// <summary>
        /// Current point on the arc relative to its center, with y pointing up; the arc's own
        /// coordinates start at (radius, 0).
        /// </summary>
        private double _x;
        private double _y;
        private double _newX;
        private double _newY;
        private double _angle;
        private double _startAngle;

        public ISlatPosition Notifywidget { get; set; }
        private double Radius { get; set; }

        public PanContainerSlatPosition()
        {
            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
        }

        public void Settings(double radius, double startangle)
        {
            _x = radius;
            _y = 0;
            Radius = radius;
            SetStartValue(radius, DegreesToRadians(startangle));
        }

        public bool IsAnimated { get; set; } = false;
        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (IsAnimated)
                return;
            // Handle the pan
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // Angle in radians of the point where this drag begins, reported with each
                    // notification.
                    _startAngle = Math.Atan(_y / _x);
                    break;
                case GestureStatus.Running:

                    var nnewX = _x + e.TotalX;
                    // Screen Y grows downward, so it is subtracted to get an upward arc
                    // coordinate.
                    var nnewY = _y-  e.TotalY;
                    
                // Clamps the angle to 0..90 degrees. For example, with nnewX = 50, nnewY = 50 and
                // Radius 100, the angle is 45 degrees and _newX ≈ 70.7.
                if (nnewX <= 0)
                {
                    _angle = DegreesToRadians(90); 
                }
                else if (nnewY <= 0)
                {
                    _angle = DegreesToRadians(0); 
                }
                else
                {
                    _angle = Math.Atan(nnewY / nnewX);
                }

                    _newX = Math.Cos(_angle) * Radius;
                    _newY = Math.Sin(_angle) * Radius;

                    Content.TranslationX = _newX - _x;
                    // Negated back into screen coordinates.
                    Content.TranslationY = -(_newY - _y);
                    Notifywidget.OnPositionChanging(this, RadiansToDegrees(_angle), RadiansToDegrees(_startAngle));
                    break;
                case GestureStatus.Completed:
                    // Store the translation applied during the pan
                    TranslationX += _newX - _x;
                    TranslationY += -(_newY - _y);
                    _x = _newX;
                    _y = _newY;
                    Content.TranslateTo(0, 0, 0, null);
                    Notifywidget.OnPositionChanged(this, RadiansToDegrees(_angle), RadiansToDegrees(_startAngle));

                break;
            }
        }

        public void SetStartValue(double radius, double angle)
        {
            _newX = Math.Cos(angle) * radius;
            _newY = Math.Sin(angle) * radius;
            // Moves from the current point to the given angle; Settings first resets the point to
            // (radius, 0).
            TranslationX += _newX - _x;
            TranslationY += -(_newY - _y);
            _x = _newX;
            _y = _newY;
            Content.TranslateTo(0, 0, 0, null);
        }

        static double DegreesToRadians(double degrees) => degrees * Math.PI / 180.0;
        static double RadiansToDegrees(double radians) => radians * 180 / Math.PI;
    }
}
