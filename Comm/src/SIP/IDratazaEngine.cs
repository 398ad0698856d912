/*
 * Contracts for the SIP engine and its setup: the engine exposes registration, call control, audio
 * routing and messaging, and keeps listeners and message handlers added and removed in pairs; the
 * initializer produces a DratazaConfig, optionally given a CA name.
 */
namespace Comm.SIP
{
    public interface IDratazaEngine
    {
        string CurrentSipId { get; }
        void AddDratazaListener(IDratazaListener dratazaListener);
        void AddSipMessageHandler(ISipMessageHandler handler);
        void RemoveDratazaListener(IDratazaListener dratazaListener);
        void RemoveSipMessageHandler(ISipMessageHandler handler);

        /// <summary>
        /// Ends every call, up to DratazaMaxConcurrentCalls at once.
        /// </summary>
        void TerminateAllCalls();
        void TerminateCallWithId(string callId);

        bool ChangeMicValue();
        void SetMicValue(bool value);
        int CallsNb();
        bool IsInCall();
        /// <summary>
        /// When the flags are omitted, video defaults to off and audio to on.
        /// </summary>
        string CallSip(string username, bool withVideo = false, bool withAudio = true);
        void ForwardCall(string callId, string referTo);

        void SendSystemMessage(string recipient, string content, string koala, string panda);
        string CreateDratazaAddress(string id, string domain);
        void Unregister();
        string CurrentDomain();

        void EnableSpeakerPhone();
        void DisableSpeakerPhone();

        void PauseCall(string callId);
        void ResumeCall(string callId);
        int GetCallerIdsf();

        /// <summary>
        /// The empty-string default lets callers omit the call id; the implementation decides which
        /// call that selects.
        /// </summary>
        void AcceptCall(string callId = "");

        void SetViewCall(CallPCL lCall);
        string GetActiveCall();
        string GetCallerName();

        void RegisterCloudLite();
    }

    public interface IDratazaInitializer
    {
        DratazaConfig Init(string caName = null);
    }
}
