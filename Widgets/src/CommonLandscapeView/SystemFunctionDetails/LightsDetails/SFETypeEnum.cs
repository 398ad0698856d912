namespace Widgets.CommonLandscapeView.SystemFunctionDetails.LightsDetails
{
    /// <summary>
    /// The Sfetype names of the light's states and commands that the light detail reads and sends.
    /// </summary>
    public static class SFETypeEnum
    {
        public const string SFE_State_OnOff = "SFE_State_OnOff";
        public const string SFE_State_Brightness = "SFE_State_Brightness";
        public const string SFE_State_ConstantLightControl = "SFE_State_ConstantLightControl";
        public const string SFE_Cmd_OnOff = "SFE_Cmd_OnOff";
        public const string SFE_Cmd_Brightness = "SFE_Cmd_Brightness";
        public const string SFE_Cmd_ConstantLightControl = "SFE_Cmd_ConstantLightControl";
    }

    /// <summary>
    /// The Sstype names of lights that the light detail tells apart (also the name of the
    /// constant light control icon).
    /// </summary>
    public static class SSTypeEnum
    {
        public const string SS_Light_ConstantControl = "SS_Light_ConstantControl";
    }
}
