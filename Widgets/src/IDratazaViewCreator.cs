/*
 * Contract that creates the Drataza view and resets the Linphon video view.
 */
using Xamarin.Forms;

namespace Widgets
{
    public interface IDratazaViewCreator
    {
        View CreateDratazaView();
        void ResetLinphonVideoView();
    }
}
