namespace ByMeLib
{
    /// <summary>
    /// Member names are lowercase, and renaming them changes their ToString and parse text.
    /// </summary>
    public enum DeviceType
    {
        mobile,
        mts4,
        mts7,
        mts10,
        tablet4_3,
        tablet16_9
    }
}
