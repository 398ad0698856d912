/*
 * View model for an error pop-up whose font sizes and margins scale with the pop-up's size.
 * SetSize fills the inherited sizes first, and then derives every margin from them.
 */
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.PopUps
{
    public class ErrorModel : BaseViewModel
    {
        private Thickness _titleMargin = new Thickness(0);
        public Thickness TitleMargin
        {
            get { return _titleMargin; }
            set { SetProperty(ref _titleMargin, value); }
        }


        private Thickness _textMargin = new Thickness(0);
        public Thickness TextMargin
        {
            get { return _textMargin; }
            set { SetProperty(ref _textMargin, value); }
        }

        private Thickness _timeOutMargin = new Thickness(0);
        public Thickness TimeOutMargin
        {
            get { return _timeOutMargin; }
            set { SetProperty(ref _timeOutMargin, value); }
        }


        /// <summary>
        /// This hides the base method rather than overriding it, so a call through a BaseViewModel
        /// reference skips these margins. For example, with width 400 and height 800, TitleSize is
        /// 40 and TextSize is 28; the title margin gets top 28 and bottom 56, the text gets bottom
        /// 184, and the timeout gets sides of 80 and bottom 28.
        /// </summary>
        public new void SetSize(double width, double height)
        {
            base.SetSize(width, height);
            TitleSize = (int)(0.05 * height);
            TextSize = (int)(0.035 * height);
            TitleMargin = new Thickness(0, TextSize, 0, 2 * TextSize);
            TextMargin = new Thickness(0, 0, 0, 0.23 * height);
            TimeOutMargin = new Thickness(0.2 * width, 0, 0.2 * width, TextSize);

        }
    }
}
