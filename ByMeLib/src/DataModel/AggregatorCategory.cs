namespace ByMeLib.DataModel
{
    /// <summary>
    /// The AggregatorCategory numbers of the aggregators, which are their ItemsCategory numbers.
    /// </summary>
    public static class AggregatorCategory
    {
        public const int LightScene = (int)Constants.ItemsCategory.AggregatoreLuci;
        public const int ClimaScene = (int)Constants.ItemsCategory.AggregatoreClima;
        public const int ShutterScene = (int)Constants.ItemsCategory.AggregatoreTapparelle;
        public const int AutomationMenu = (int)Constants.ItemsCategory.AggregatoreAutomation;
        public const int LpsMenu = (int)Constants.ItemsCategory.AggregatoreProgrammiLogici;
        public const int VariousMenu = (int)Constants.ItemsCategory.AggregatorActuatorsVarious;
        public const int VideoEntryphoneMenu = (int)Constants.ItemsCategory.AggregatorVideoEntryphone;
        public const int VideoCctvMenu = (int)Constants.ItemsCategory.CamerasAggregator;
        public const int Energy = (int)Constants.ItemsCategory.AggregatoreEnergia;
        public const int EnergyMenu = (int)Constants.ItemsCategory.AggregatoreEnergia;
        public const int ElectricityMenu = (int)Constants.ItemsCategory.AggregatoreElettricità;
        public const int GasMenu = (int)Constants.ItemsCategory.AggregatoreGas;
        public const int WaterMenu = (int)Constants.ItemsCategory.AggregatoreAcqua;
        public const int IrrigationMenu = (int)Constants.ItemsCategory.AggregatoreIrrigazione;
        public const int SensorsMenu = (int)Constants.ItemsCategory.AggregatoreSensori;
        public const int AudioZonesMenu = (int)Constants.ItemsCategory.AggregatoriMultimedia;
        public const int Accesses = (int)Constants.ItemsCategory.AggregatoriAccess;
        public const int Vg2F = (int)Constants.ItemsCategory.ActuatorsVG2F;
    }

    /// <summary>
    /// Aggregators looked up by category: the cameras and the rooms.
    /// </summary>
    public enum AggregatorCategories
    {
        Camera = (int)Constants.ItemsCategory.CamerasAggregator,
        AmbientAggregator = (int)Constants.ItemsCategory.Ambiente
    }

    /// <summary>
    /// The command offered first for a plant: the alarm anomalies command.
    /// </summary>
    public enum PriorityCommand
    {
        Alarm = (int)Constants.ItemsCategory.AnomaliesAlarm
    }

    /// <summary>
    /// Aggregators found by the system function category they stand for.
    /// </summary>
    public enum SfCategory
    {
        ById_ViewByAlarm = (int)Constants.ItemsCategory.AggregatoreAllarme
    }
}
