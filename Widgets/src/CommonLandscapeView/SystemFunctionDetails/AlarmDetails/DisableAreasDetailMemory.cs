namespace Widgets.CommonLandscapeView.SystemFunctionDetails.AlarmDetails
{
    /// <summary>
    /// Disarm page of an area whose alarm memory is set: the same disarm action as
    /// DisableAreasDetail.
    /// </summary>
    public class DisableAreasDetailMemory : DisableAreasDetail
    {
        public DisableAreasDetailMemory(string uid) : base(uid)
        {
        }
    }
}
