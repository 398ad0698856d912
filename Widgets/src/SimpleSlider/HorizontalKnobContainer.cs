/*
 * Moves this view horizontally to a fraction of a total width and reports the new offset to
 * Slider, which must be set first. _x and _y hold the last applied offset.
 */
using ByMeLib;

namespace Widgets.SimpleSlider
{
    public class HorizontalKnobContainer:ByMeContentView {
        public double TotalWidthBoundary { get; set; }
        public double WidthBoundary { get; set; }
        public double HeightBoundary { get; set; }
        public ISlider Slider { get; set; }
        public HorizontalKnobContainer() {

        }

        double _x, _y;
        public void SetPosition(double percentage) {
            if (percentage < 0 || percentage > 1) {
                return;
            }

            var setTranslationX = percentage * TotalWidthBoundary;

            var bX = _x;
            var bY = _y;

            _x = 0;
            _y = 0;
            // With _x just zeroed, this only checks 0..WidthBoundary: 0.5 of a 200 total gives
            // 100, applied only if WidthBoundary is at least 100.
            if (_x + setTranslationX >= 0 && _x + setTranslationX <= WidthBoundary) {
                TranslationX = setTranslationX;
                _x += TranslationX;
                _y = TranslationY;
                Slider.OnPositionChanged(_x);
            } else {
                // A rejected offset restores the previous values.
                _x = bX;
                _y = bY;
            }
        }
    }

}
