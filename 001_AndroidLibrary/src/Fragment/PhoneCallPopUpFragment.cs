namespace AndroidLibrary.Fragment
{
    /// <summary>
    /// Popup added over the call screen when the intercom call is answered during a phone call;
    /// the intercom call keeps ringing until the user answers again.
    /// </summary>
    public class PhoneCallPopUpFragment : AndroidX.Fragment.App.Fragment
    {
    }
}
