/*
 * Lets the user drag its content along a circle of radius HeightBoundle / 2, centered on the
 * container's layout position. x and y hold the committed knob position in y-up coordinates.
 * During a pan only Content is shifted toward the point projected onto the circle. On completion
 * the container itself moves there and Content returns to zero offset. SetCenter puts the knob at
 * the top and depends on HeightBoundle being set.
 */
using System;
using Widgets.SimpleSlider;
using Xamarin.Forms;

namespace Widgets.CircularSlider
{
    public class KnobContainer : ByMeContentView
    {
        public double WidthBoundle { get; set; }
        public double HeightBoundle { get; set; }
        public ISlider Slider { get; set; }

        private double x;
        private double y;
        private double newX;
        private double newY;

        public KnobContainer() 
        {
            PanGestureRecognizer panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(panGesture);
        }

        public void SetCenter()
        {
            x = 0;
            y = HeightBoundle / 2.0f;
            this.TranslateTo(x, -y, 10);
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            var knobContainer = (ContentView)sender;
            switch (e.StatusType)
            {
                case GestureStatus.Running:

                    // Screen Y grows downward, so TotalY is subtracted to keep y pointing up.
                    var xRaw = x + e.TotalX;
                    var yRaw = y - e.TotalY;

                    var lastAngleRad = 0.0;
                    // An xRaw of zero always maps to 90°, the top, whatever the sign of yRaw.
                    if (xRaw == 0)
                    {
                        lastAngleRad = DegreesToRadiants(90);
                    }
                    else if (yRaw == 0 && xRaw < 0)
                    {
                        lastAngleRad = DegreesToRadiants(180);
                    }
                    else
                    {
                        lastAngleRad = System.Math.Atan2(yRaw, xRaw);
                    }

                    // Projects the point onto the circle; with HeightBoundle 200 and 45°, both
                    // come out near 70.7.
                    newX = System.Math.Cos(lastAngleRad) * HeightBoundle / 2.0f;
                    newY = System.Math.Sin(lastAngleRad) * HeightBoundle / 2.0f;

                    Content.TranslationX = newX - x;
                    Content.TranslationY = -(newY - y);
                    
                    
                    break;
                case GestureStatus.Completed:
                    x = newX;
                    y = newY;
                    knobContainer.TranslateTo(x, -y, 10);
                    Content.TranslateTo(0, 0, 10);
                    break;
            }
        }

        /// <summary>
        /// Sums the X of the element and each ancestor. X is the layout position, so TranslationX
        /// and TranslateTo offsets are not included.
        /// </summary>
        public double getX(VisualElement element)
        {
            // this gives X relative to the Parent
            var visualX = element.X;

            // iterate up the tree
            var  parentVisual = element.ParentView;

            while (parentVisual != null)
            {
                visualX = visualX + parentVisual.X;
                parentVisual = parentVisual.ParentView;
            }

            return visualX;
        }

        double DegreesToRadiants(double degrees)
        {
            return Math.PI * degrees / 180.0;
        }

        double RadiantsToDegrees(double radiants)
        {
            return radiants * 180.0 / Math.PI;
        }
    }
}
