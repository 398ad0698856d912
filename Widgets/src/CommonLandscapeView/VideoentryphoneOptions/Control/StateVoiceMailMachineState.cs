namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Control
{
	/// <summary>
	/// Zero is NoVoiceMailRecStartState, so an unset state is ready to record.
	/// </summary>
	public enum StateVoiceMailMachineState
	{
		//ready to start rec
		NoVoiceMailRecStartState,
		//it is recording
		Recording,
		//rec is ready somthing is recording
		VoiceMailRecordedStartState,

		Play,
		Pause
	}
}
