/*
 * A ContentView with three empty virtual hooks, for entering the view, leaving it and disposal,
 * which subclasses override to add behaviour.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Widgets
{
    public class ByMeContentView : ContentView, IDisposable
    {
        public virtual void OnEnterView()
        {

        }

        public virtual void OnExitView()
        {

        }

        public virtual void Dispose()
        {
        }
    }
}
