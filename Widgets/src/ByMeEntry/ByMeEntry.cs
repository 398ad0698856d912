/*
 * Extends the Xamarin.Forms Entry with a bindable DisableMenu flag, a plain OnlyNumbersAllowed
 * flag and an OnNextItemAction event that InvokeOnNextImeAction raises.
 */
using System;
using static ByMeLib.Constants;
using Xamarin.Forms;

namespace Widgets.ByMeEntry
{
    public class ByMeEntry : Entry
    {
        public event EventHandler<EventArgs> OnNextItemAction;

        /// <summary>
        /// Defaults to false and is registered with two-way binding.
        /// </summary>
        public static readonly BindableProperty DisableMenuProperty = BindableProperty.Create(nameof(DisableMenu), typeof(bool), typeof(ByMeEntry), false, BindingMode.TwoWay);

        public bool DisableMenu
        {
            get => (bool)GetValue(DisableMenuProperty);
            set => SetValue(DisableMenuProperty, value);
        }

        public bool OnlyNumbersAllowed { get; set; }

        public ByMeEntry()
        {
            // Only WinPhone devices get DisableMenu set to true; on every other device it keeps
            // the false default.
            if (UIMeasure.DeviceType == ByMeLib.DeviceType.WinPhone)
            {
                DisableMenu = true;
            }
        }

        /// <summary>
        /// Raises the event with EventArgs.Empty, and the null-conditional call does nothing when
        /// no handler is attached.
        /// </summary>
        public void InvokeOnNextImeAction() => OnNextItemAction?.Invoke(this, EventArgs.Empty);
    }
}
