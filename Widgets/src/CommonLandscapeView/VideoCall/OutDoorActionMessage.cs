namespace Widgets.CommonLandscapeView.VideoCall
{
    /// <summary>
    /// The JSON body of an outdoor action message ("FP;{...}"): the SIP id of the outdoor station
    /// that sent it and the text it shows.
    /// </summary>
    public class OutDoorActionMessage
    {
        public string Sip_id { get; set; }

        public string Msg { get; set; }
    }
}
