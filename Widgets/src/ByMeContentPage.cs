/*
 * A ContentPage that also implements IDisposable; its virtual Dispose does nothing and is left for
 * subclasses to override.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets
{
    public class ByMeContentPage : ContentPage, IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}
