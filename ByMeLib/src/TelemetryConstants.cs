namespace ByMeLib
{
    /// <summary>
    /// Telemetry series, phases and periods. A telemetry Sstype reads "SS_{series}_{phase}".
    /// </summary>
    public static class TelemetryConstants
    {
        public enum Period
        {
            Day,
            Week,
            Month,
            Year,
            DAILY,
            MONTHLY,
            YEARLY
        }

        public enum Phase
        {
            Global,
            L1,
            L2,
            L3,
            Tni
        }

        public enum SeriesType
        {
            EnergyConsumption,
            EnergyProduction,
            EnergyIntake,
            EnergyWithdrawal,
            EnergySelfConsumption,
            EnergyStorage,
            EnergyMeasure,
            ElectricityEvc,
            Gas,
            GasMupc,
            WaterCold,
            WaterHot,
            WaterMuc,
            WaterMvc,
            Thermostat,
            ThermostatHeatingRemaining,
            TelemetryWaterHot,
            TelemetryWaterCold,
            TelemetryGas,
            TelemetryActiveTime
        }

        public static class EnergyRealization
        {
            public static class Measure
            {
                public const string GL = "SS_EnergyMeasure_GL";
                public const string L1 = "SS_EnergyMeasure_L1";
                public const string L2 = "SS_EnergyMeasure_L2";
                public const string L3 = "SS_EnergyMeasure_L3";
            }
        }
    }
}
