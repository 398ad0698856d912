/*
 * Supplies default recording file paths and the preferred sample rate.
 */
namespace ByMeLib.Plugin.AudioRecorder
{
	public interface IPlatformAudioRecordService
	{
		string GetDefaultFilePath();
        string GetDefaultFilePath(string fileName);
        int GetPrefferedSambleRate();
	}
}
