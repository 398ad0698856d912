/*
 * A transparent drag-and-drop view with a fixed name; OnEnter tints it yellow-green and OnExit
 * makes it transparent again.
 */
using Xamarin.Forms;

namespace Widgets.DragAndDropElements
{
	public class ScroolZone : DraggableContentView
	{
		#region Constructor

		public ScroolZone() : base("ScroolZone")
		{
			BackgroundColor = Color.Transparent;
		}

		#endregion Constructor

		#region Methods

		public void OnEnter()
		{
			BackgroundColor = Color.YellowGreen;
		}

		public void OnExit()
		{
			BackgroundColor = Color.Transparent;
		}

		#endregion
	}
}
