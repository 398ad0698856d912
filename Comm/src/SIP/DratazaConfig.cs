/*
 * Value type holding paths, a ringtone, a debug-log switch and audio tuning overrides. As a struct
 * it is copied on assignment, so changing a copy leaves the original untouched.
 */
namespace Comm.SIP
{
    public struct DratazaConfig
    {
        public string RcPath { get; set; }

        public string FactoryPath { get; set; }

        public string CaPath { get; set; }

        /// <summary>
        /// Each nullable Override property can stay null to give no value.
        /// </summary>
        public float? OverrideVGMicGain { get; set; }
        
        public float? OverrideVGSpeakerGain { get; set; }
        
        public int? OverrideVG2Delay { get; set; }
        
        public int? OverrideNoisegate { get; set; }
        
        public float? OverrideNGThreshold { get; set; }

        public float? OverrideNGFloorgain { get; set; }

        public int? OverrideEcCngDisable { get; set; }

        public int? OverrideEcNsDisable { get; set; }

        public int? OverrideIterateTime { get; set; }

        public bool EnableDebugLogs { get; set; }
        
        public string Ringtone { get; set; }
        
        public string BaresipPath { get; set; }
    }
}
