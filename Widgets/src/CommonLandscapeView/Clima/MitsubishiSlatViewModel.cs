/*
 * Bindable state for a slat picker: a string list of options, the selected one, and up and down
 * tap commands, each setter going through the base class's SetProperty; nothing here assigns the
 * commands.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Widgets.ViewModels;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Clima
{
	public class MitsubishiSlatViewModel : BaseViewModel
	{
		List<string> _values;
		public List<string> Values
		{
			get { return _values; }
			set { SetProperty(ref _values, value); }
		}

		string _selectedValue;
		/// <summary>
		/// Not checked against Values, so any string or null is stored as given.
		/// </summary>
		public string SelectedValue
		{
			get { return _selectedValue; }
			set { SetProperty(ref _selectedValue, value); }
		}

		ICommand _upTappedCommand;
		public ICommand UpTappedCommand
		{
			get { return _upTappedCommand; } 
			set { SetProperty(ref _upTappedCommand, value); }
		}

		ICommand _downTappedCommand;
		public ICommand DownTappedCommand
		{
			get { return _downTappedCommand; }
			set { SetProperty(ref _downTappedCommand, value); }
		}
	}
}
