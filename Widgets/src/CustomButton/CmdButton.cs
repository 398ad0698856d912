namespace Widgets.CustomButton
{
    /// <summary>
    /// Round icon button of a bus-device tile that carries the command value it sends when tapped.
    /// </summary>
    public class CmdButton : CircularButton
    {
        public string Cmd { get; set; }
    }
}
