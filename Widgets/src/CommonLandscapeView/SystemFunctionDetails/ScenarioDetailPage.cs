using System;
using Xamarin.Essentials;

namespace Widgets.CommonLandscapeView.SystemFunctionDetails
{
    /// <summary>
    /// A function's detail page that is also opened while editing a scenario: accept and close
    /// remove it once; accept always raises its event, close only while editing a scenario.
    /// </summary>
    public abstract class ScenarioDetailPage : ByMeContentPage
    {
        private readonly bool _isScenario;
        private bool _closed;

        public event EventHandler CloseButtonEvent;
        public event EventHandler AcceptButtonEvent;

        protected ScenarioDetailPage(bool isScenario)
        {
            _isScenario = isScenario;
        }

        protected void OnAccept(object sender, EventArgs e) => Close(AcceptButtonEvent);

        protected void OnClose(object sender, EventArgs e) => Close(_isScenario ? CloseButtonEvent : null);

        private void Close(EventHandler raise)
        {
            if (_closed)
                return;
            _closed = true;
            raise?.Invoke(this, EventArgs.Empty);
            MainThread.BeginInvokeOnMainThread(() => Navigation.RemovePage(this));
            Dispose();
        }

        protected override bool OnBackButtonPressed()
        {
            OnClose(this, EventArgs.Empty);
            return true;
        }
    }
}
