namespace ByMeLib.Resx {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   The lookup behind the strongly-typed resource class: the strings of AppResources.resx,
    ///   in the culture set through Culture (the UI culture when none is set).
    /// </summary>
    public partial class AppResources {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        public static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("ByMeLib.Resx.AppResources", typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AbilitazioniOptionsTitle {
            get {
                return ResourceManager.GetString("AbilitazioniOptionsTitle", resourceCulture);
            }
        }

        public static string Absence {
            get {
                return ResourceManager.GetString("Absence", resourceCulture);
            }
        }

        public static string AbsentModeString {
            get {
                return ResourceManager.GetString("AbsentModeString", resourceCulture);
            }
        }

        public static string AcceptCallCommandTitle {
            get {
                return ResourceManager.GetString("AcceptCallCommandTitle", resourceCulture);
            }
        }

        public static string Access {
            get {
                return ResourceManager.GetString("Access", resourceCulture);
            }
        }

        public static string AccessAggregatorsTitle {
            get {
                return ResourceManager.GetString("AccessAggregatorsTitle", resourceCulture);
            }
        }

        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }

        public static string ActuatorDetailsDefaultTitle {
            get {
                return ResourceManager.GetString("ActuatorDetailsDefaultTitle", resourceCulture);
            }
        }

        public static string AddFavourite {
            get {
                return ResourceManager.GetString("AddFavourite", resourceCulture);
            }
        }

        public static string AddFavouriteTitle {
            get {
                return ResourceManager.GetString("AddFavouriteTitle", resourceCulture);
            }
        }

        public static string AggregatorTitleMultimedia {
            get {
                return ResourceManager.GetString("AggregatorTitleMultimedia", resourceCulture);
            }
        }

        public static string AirQuality {
            get {
                return ResourceManager.GetString("AirQuality", resourceCulture);
            }
        }

        public static string AlarmNotificationPageTitle {
            get {
                return ResourceManager.GetString("AlarmNotificationPageTitle", resourceCulture);
            }
        }

        public static string AlarmNotificationRowTitle {
            get {
                return ResourceManager.GetString("AlarmNotificationRowTitle", resourceCulture);
            }
        }

        public static string AllarmValue {
            get {
                return ResourceManager.GetString("AllarmValue", resourceCulture);
            }
        }

        public static string AmbientListDescription1 {
            get {
                return ResourceManager.GetString("AmbientListDescription1", resourceCulture);
            }
        }

        public static string AmbientListDescription2 {
            get {
                return ResourceManager.GetString("AmbientListDescription2", resourceCulture);
            }
        }

        public static string AmbientOptionsTitle {
            get {
                return ResourceManager.GetString("AmbientOptionsTitle", resourceCulture);
            }
        }

        public static string AmbientTitleDescription {
            get {
                return ResourceManager.GetString("AmbientTitleDescription", resourceCulture);
            }
        }

        public static string AmbientView {
            get {
                return ResourceManager.GetString("AmbientView", resourceCulture);
            }
        }

        public static string And {
            get {
                return ResourceManager.GetString("And", resourceCulture);
            }
        }

        public static string AreaMemoryAlarmNotificationRowTitle {
            get {
                return ResourceManager.GetString("AreaMemoryAlarmNotificationRowTitle", resourceCulture);
            }
        }

        public static string AssignTo {
            get {
                return ResourceManager.GetString("AssignTo", resourceCulture);
            }
        }

        public static string AstroTimerAfter {
            get {
                return ResourceManager.GetString("AstroTimerAfter", resourceCulture);
            }
        }

        public static string AstroTimerBefore {
            get {
                return ResourceManager.GetString("AstroTimerBefore", resourceCulture);
            }
        }

        public static string Attention {
            get {
                return ResourceManager.GetString("Attention", resourceCulture);
            }
        }

        public static string AudioActiveCategory {
            get {
                return ResourceManager.GetString("AudioActiveCategory", resourceCulture);
            }
        }

        public static string AudioCasualTitle {
            get {
                return ResourceManager.GetString("AudioCasualTitle", resourceCulture);
            }
        }

        public static string AudioNextTitle {
            get {
                return ResourceManager.GetString("AudioNextTitle", resourceCulture);
            }
        }

        public static string AudioPauseTitle {
            get {
                return ResourceManager.GetString("AudioPauseTitle", resourceCulture);
            }
        }

        public static string AudioPlayTitle {
            get {
                return ResourceManager.GetString("AudioPlayTitle", resourceCulture);
            }
        }

        public static string AudioPrevTitle {
            get {
                return ResourceManager.GetString("AudioPrevTitle", resourceCulture);
            }
        }

        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }

        public static string AutoOff {
            get {
                return ResourceManager.GetString("AutoOff", resourceCulture);
            }
        }

        public static string AutoOn {
            get {
                return ResourceManager.GetString("AutoOn", resourceCulture);
            }
        }

        public static string Bell {
            get {
                return ResourceManager.GetString("Bell", resourceCulture);
            }
        }

        public static string BridgeHue {
            get {
                return ResourceManager.GetString("BridgeHue", resourceCulture);
            }
        }

        public static string ByAlarmAlarmDisarmed {
            get {
                return ResourceManager.GetString("ByAlarmAlarmDisarmed", resourceCulture);
            }
        }

        public static string ByAlarmErrorTitle {
            get {
                return ResourceManager.GetString("ByAlarmErrorTitle", resourceCulture);
            }
        }

        public static string ByAlarmEventsSuggestion {
            get {
                return ResourceManager.GetString("ByAlarmEventsSuggestion", resourceCulture);
            }
        }

        public static string ByAlarmExitMessage {
            get {
                return ResourceManager.GetString("ByAlarmExitMessage", resourceCulture);
            }
        }

        public static string ByAlarmExitTitle {
            get {
                return ResourceManager.GetString("ByAlarmExitTitle", resourceCulture);
            }
        }

        public static string ByAlarmGatewayErrorMessage {
            get {
                return ResourceManager.GetString("ByAlarmGatewayErrorMessage", resourceCulture);
            }
        }

        public static string ByAlarmOptionsTitle {
            get {
                return ResourceManager.GetString("ByAlarmOptionsTitle", resourceCulture);
            }
        }

        public static string ByAlarmPermissionDenied {
            get {
                return ResourceManager.GetString("ByAlarmPermissionDenied", resourceCulture);
            }
        }

        public static string ByAlarmPhaseScenery_1 {
            get {
                return ResourceManager.GetString("ByAlarmPhaseScenery_1", resourceCulture);
            }
        }

        public static string ByAlarmPhaseScenery_2 {
            get {
                return ResourceManager.GetString("ByAlarmPhaseScenery_2", resourceCulture);
            }
        }

        public static string ByAlarmPhaseSuggestion_1 {
            get {
                return ResourceManager.GetString("ByAlarmPhaseSuggestion_1", resourceCulture);
            }
        }

        public static string ByAlarmPhaseSuggestion_2 {
            get {
                return ResourceManager.GetString("ByAlarmPhaseSuggestion_2", resourceCulture);
            }
        }

        public static string ByAlarmPhaseSuggestion_3 {
            get {
                return ResourceManager.GetString("ByAlarmPhaseSuggestion_3", resourceCulture);
            }
        }

        public static string ByAlarmPinError {
            get {
                return ResourceManager.GetString("ByAlarmPinError", resourceCulture);
            }
        }

        public static string CallArrivingTitle {
            get {
                return ResourceManager.GetString("CallArrivingTitle", resourceCulture);
            }
        }

        public static string CallKey {
            get {
                return ResourceManager.GetString("CallKey", resourceCulture);
            }
        }

        public static string CallRegisterHourDateConcatenationToken {
            get {
                return ResourceManager.GetString("CallRegisterHourDateConcatenationToken", resourceCulture);
            }
        }

        public static string CameraOptionsTitle {
            get {
                return ResourceManager.GetString("CameraOptionsTitle", resourceCulture);
            }
        }

        public static string ChangeDefaultLauncher {
            get {
                return ResourceManager.GetString("ChangeDefaultLauncher", resourceCulture);
            }
        }

        public static string ChangeSourceTitle {
            get {
                return ResourceManager.GetString("ChangeSourceTitle", resourceCulture);
            }
        }

        public static string ChooseOffConditionTitle {
            get {
                return ResourceManager.GetString("ChooseOffConditionTitle", resourceCulture);
            }
        }

        public static string ChooseOnConditionTitle {
            get {
                return ResourceManager.GetString("ChooseOnConditionTitle", resourceCulture);
            }
        }

        public static string ChooseWeatherStationTitle {
            get {
                return ResourceManager.GetString("ChooseWeatherStationTitle", resourceCulture);
            }
        }

        public static string ClimaAggregatorTitle {
            get {
                return ResourceManager.GetString("ClimaAggregatorTitle", resourceCulture);
            }
        }

        public static string ClimaControlExtTemperature {
            get {
                return ResourceManager.GetString("ClimaControlExtTemperature", resourceCulture);
            }
        }

        public static string ClimaControlTemperatureTitle {
            get {
                return ResourceManager.GetString("ClimaControlTemperatureTitle", resourceCulture);
            }
        }

        public static string ClimaControlTitle {
            get {
                return ResourceManager.GetString("ClimaControlTitle", resourceCulture);
            }
        }

        public static string ClimaMitsubishiTitle {
            get {
                return ResourceManager.GetString("ClimaMitsubishiTitle", resourceCulture);
            }
        }

        public static string ClimaOptionsTitle {
            get {
                return ResourceManager.GetString("ClimaOptionsTitle", resourceCulture);
            }
        }

        public static string ClimaZoneAutoButtonLabel {
            get {
                return ResourceManager.GetString("ClimaZoneAutoButtonLabel", resourceCulture);
            }
        }

        public static string ClimaZoneDurationTitle {
            get {
                return ResourceManager.GetString("ClimaZoneDurationTitle", resourceCulture);
            }
        }

        public static string ClimaZoneEditButtonText {
            get {
                return ResourceManager.GetString("ClimaZoneEditButtonText", resourceCulture);
            }
        }

        public static string ClimaZoneFanSpeedText {
            get {
                return ResourceManager.GetString("ClimaZoneFanSpeedText", resourceCulture);
            }
        }

        public static string ClimaZoneModeTitle {
            get {
                return ResourceManager.GetString("ClimaZoneModeTitle", resourceCulture);
            }
        }

        public static string ClimaZoneOffLabel {
            get {
                return ResourceManager.GetString("ClimaZoneOffLabel", resourceCulture);
            }
        }

        public static string ClimaZoneOnOffButtonText {
            get {
                return ResourceManager.GetString("ClimaZoneOnOffButtonText", resourceCulture);
            }
        }

        public static string ClimaZoneTitle {
            get {
                return ResourceManager.GetString("ClimaZoneTitle", resourceCulture);
            }
        }

        public static string CloseCallCommandTitle {
            get {
                return ResourceManager.GetString("CloseCallCommandTitle", resourceCulture);
            }
        }

        public static string CloseMicKey {
            get {
                return ResourceManager.GetString("CloseMicKey", resourceCulture);
            }
        }

        public static string Comfort {
            get {
                return ResourceManager.GetString("Comfort", resourceCulture);
            }
        }

        public static string ConfigurateTitle {
            get {
                return ResourceManager.GetString("ConfigurateTitle", resourceCulture);
            }
        }

        public static string ConfiguratesTitle {
            get {
                return ResourceManager.GetString("ConfiguratesTitle", resourceCulture);
            }
        }

        public static string ConfirmationText {
            get {
                return ResourceManager.GetString("ConfirmationText", resourceCulture);
            }
        }

        public static string ConstantLigthControlTitle {
            get {
                return ResourceManager.GetString("ConstantLigthControlTitle", resourceCulture);
            }
        }

        public static string ConsumoLegendPrelevata {
            get {
                return ResourceManager.GetString("ConsumoLegendPrelevata", resourceCulture);
            }
        }

        public static string ConsumoLegendProdotta {
            get {
                return ResourceManager.GetString("ConsumoLegendProdotta", resourceCulture);
            }
        }

        public static string ConsumoSecondTitlePage {
            get {
                return ResourceManager.GetString("ConsumoSecondTitlePage", resourceCulture);
            }
        }

        public static string ConsumoStackLineChart {
            get {
                return ResourceManager.GetString("ConsumoStackLineChart", resourceCulture);
            }
        }

        public static string ConsumoThreshold {
            get {
                return ResourceManager.GetString("ConsumoThreshold", resourceCulture);
            }
        }

        public static string ConsumoThreshold1 {
            get {
                return ResourceManager.GetString("ConsumoThreshold1", resourceCulture);
            }
        }

        public static string ConsumoThreshold2 {
            get {
                return ResourceManager.GetString("ConsumoThreshold2", resourceCulture);
            }
        }

        public static string ConsumoTitlePage {
            get {
                return ResourceManager.GetString("ConsumoTitlePage", resourceCulture);
            }
        }

        public static string Cool {
            get {
                return ResourceManager.GetString("Cool", resourceCulture);
            }
        }

        public static string CorrectlyCreatedText {
            get {
                return ResourceManager.GetString("CorrectlyCreatedText", resourceCulture);
            }
        }

        public static string CorrectlyModifiedText {
            get {
                return ResourceManager.GetString("CorrectlyModifiedText", resourceCulture);
            }
        }

        public static string CreateAmbientViewIconTitle {
            get {
                return ResourceManager.GetString("CreateAmbientViewIconTitle", resourceCulture);
            }
        }

        public static string CreateNewScenario {
            get {
                return ResourceManager.GetString("CreateNewScenario", resourceCulture);
            }
        }

        public static string CreateNewScenarioSuggestion {
            get {
                return ResourceManager.GetString("CreateNewScenarioSuggestion", resourceCulture);
            }
        }

        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }

        public static string DaikinHorizontalSwing {
            get {
                return ResourceManager.GetString("DaikinHorizontalSwing", resourceCulture);
            }
        }

        public static string DaikinVerticalSwing {
            get {
                return ResourceManager.GetString("DaikinVerticalSwing", resourceCulture);
            }
        }

        public static string DateFormat1Uppercase {
            get {
                return ResourceManager.GetString("DateFormat1Uppercase", resourceCulture);
            }
        }

        public static string DateFormat2Uppercase {
            get {
                return ResourceManager.GetString("DateFormat2Uppercase", resourceCulture);
            }
        }

        public static string DatiStoriciTitleIcon {
            get {
                return ResourceManager.GetString("DatiStoriciTitleIcon", resourceCulture);
            }
        }

        public static string Dawn {
            get {
                return ResourceManager.GetString("Dawn", resourceCulture);
            }
        }

        public static string DayListNullError {
            get {
                return ResourceManager.GetString("DayListNullError", resourceCulture);
            }
        }

        public static string DaysOfTheWeek {
            get {
                return ResourceManager.GetString("DaysOfTheWeek", resourceCulture);
            }
        }

        public static string DaysOfTheWeekRedux {
            get {
                return ResourceManager.GetString("DaysOfTheWeekRedux", resourceCulture);
            }
        }

        public static string DeleteAmbientViewIconTitle {
            get {
                return ResourceManager.GetString("DeleteAmbientViewIconTitle", resourceCulture);
            }
        }

        public static string DeleteAmbientViewPopupSubtitle {
            get {
                return ResourceManager.GetString("DeleteAmbientViewPopupSubtitle", resourceCulture);
            }
        }

        public static string DeleteAmbientViewPopupTitle {
            get {
                return ResourceManager.GetString("DeleteAmbientViewPopupTitle", resourceCulture);
            }
        }

        public static string DeleteDelete {
            get {
                return ResourceManager.GetString("DeleteDelete", resourceCulture);
            }
        }

        public static string DeleteFromAmbientView {
            get {
                return ResourceManager.GetString("DeleteFromAmbientView", resourceCulture);
            }
        }

        public static string DeleteHomeFavorite {
            get {
                return ResourceManager.GetString("DeleteHomeFavorite", resourceCulture);
            }
        }

        public static string DeleteSceneryErrorTitle {
            get {
                return ResourceManager.GetString("DeleteSceneryErrorTitle", resourceCulture);
            }
        }

        public static string DeleteScenerySubtitle1 {
            get {
                return ResourceManager.GetString("DeleteScenerySubtitle1", resourceCulture);
            }
        }

        public static string DeleteScenerySubtitle2 {
            get {
                return ResourceManager.GetString("DeleteScenerySubtitle2", resourceCulture);
            }
        }

        public static string DeleteScenerySuccessTitle1 {
            get {
                return ResourceManager.GetString("DeleteScenerySuccessTitle1", resourceCulture);
            }
        }

        public static string DeleteScenerySuccessTitle2 {
            get {
                return ResourceManager.GetString("DeleteScenerySuccessTitle2", resourceCulture);
            }
        }

        public static string DeleteSceneryTitle {
            get {
                return ResourceManager.GetString("DeleteSceneryTitle", resourceCulture);
            }
        }

        public static string DeleteText {
            get {
                return ResourceManager.GetString("DeleteText", resourceCulture);
            }
        }

        public static string DeviceNameChengedString {
            get {
                return ResourceManager.GetString("DeviceNameChengedString", resourceCulture);
            }
        }

        public static string DeviceRegistered1 {
            get {
                return ResourceManager.GetString("DeviceRegistered1", resourceCulture);
            }
        }

        public static string DeviceRegistered2 {
            get {
                return ResourceManager.GetString("DeviceRegistered2", resourceCulture);
            }
        }

        public static string DeviceTamperAlarmNotificationRowTitle {
            get {
                return ResourceManager.GetString("DeviceTamperAlarmNotificationRowTitle", resourceCulture);
            }
        }

        public static string DeviceTamperMemoryAlarmNotificationTitle {
            get {
                return ResourceManager.GetString("DeviceTamperMemoryAlarmNotificationTitle", resourceCulture);
            }
        }

        public static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }

        public static string Disconnected {
            get {
                return ResourceManager.GetString("Disconnected", resourceCulture);
            }
        }

        public static string Display {
            get {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }

        public static string DoNotShowAnymore {
            get {
                return ResourceManager.GetString("DoNotShowAnymore", resourceCulture);
            }
        }

        public static string DoorOpenerCommandTitle {
            get {
                return ResourceManager.GetString("DoorOpenerCommandTitle", resourceCulture);
            }
        }

        public static string Dry {
            get {
                return ResourceManager.GetString("Dry", resourceCulture);
            }
        }

        public static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }

        public static string Economy {
            get {
                return ResourceManager.GetString("Economy", resourceCulture);
            }
        }

        public static string EditAmbientViewIconTitle {
            get {
                return ResourceManager.GetString("EditAmbientViewIconTitle", resourceCulture);
            }
        }

        public static string EditProgrammingSeasonalSubTitle {
            get {
                return ResourceManager.GetString("EditProgrammingSeasonalSubTitle", resourceCulture);
            }
        }

        public static string EditProgrammingSeasonalTitle {
            get {
                return ResourceManager.GetString("EditProgrammingSeasonalTitle", resourceCulture);
            }
        }

        public static string EditProgrammingTitle {
            get {
                return ResourceManager.GetString("EditProgrammingTitle", resourceCulture);
            }
        }

        public static string EditProgrammingTitleContiguosDay {
            get {
                return ResourceManager.GetString("EditProgrammingTitleContiguosDay", resourceCulture);
            }
        }

        public static string Elements {
            get {
                return ResourceManager.GetString("Elements", resourceCulture);
            }
        }

        public static string EnergyAggregatorTitle {
            get {
                return ResourceManager.GetString("EnergyAggregatorTitle", resourceCulture);
            }
        }

        public static string EnergyConsumption {
            get {
                return ResourceManager.GetString("EnergyConsumption", resourceCulture);
            }
        }

        public static string EnergyFifthSettingDescription {
            get {
                return ResourceManager.GetString("EnergyFifthSettingDescription", resourceCulture);
            }
        }

        public static string EnergyFifthSettingTitle {
            get {
                return ResourceManager.GetString("EnergyFifthSettingTitle", resourceCulture);
            }
        }

        public static string EnergyFirstSettingDescription {
            get {
                return ResourceManager.GetString("EnergyFirstSettingDescription", resourceCulture);
            }
        }

        public static string EnergyFirstSettingTitle {
            get {
                return ResourceManager.GetString("EnergyFirstSettingTitle", resourceCulture);
            }
        }

        public static string EnergyIntake {
            get {
                return ResourceManager.GetString("EnergyIntake", resourceCulture);
            }
        }

        public static string EnergyLoadNotificationRowTitle {
            get {
                return ResourceManager.GetString("EnergyLoadNotificationRowTitle", resourceCulture);
            }
        }

        public static string EnergyOptionsTitle {
            get {
                return ResourceManager.GetString("EnergyOptionsTitle", resourceCulture);
            }
        }

        public static string EnergyProduction {
            get {
                return ResourceManager.GetString("EnergyProduction", resourceCulture);
            }
        }

        public static string EnergySelfConsumption {
            get {
                return ResourceManager.GetString("EnergySelfConsumption", resourceCulture);
            }
        }

        public static string EnergyStorage {
            get {
                return ResourceManager.GetString("EnergyStorage", resourceCulture);
            }
        }

        public static string EnergyThirdSettingDescription1 {
            get {
                return ResourceManager.GetString("EnergyThirdSettingDescription1", resourceCulture);
            }
        }

        public static string EnergyThirdSettingDescription2 {
            get {
                return ResourceManager.GetString("EnergyThirdSettingDescription2", resourceCulture);
            }
        }

        public static string EnergyThirdSettingTitle {
            get {
                return ResourceManager.GetString("EnergyThirdSettingTitle", resourceCulture);
            }
        }

        public static string EnergyWithdrawal {
            get {
                return ResourceManager.GetString("EnergyWithdrawal", resourceCulture);
            }
        }

        public static string ErrorDescription {
            get {
                return ResourceManager.GetString("ErrorDescription", resourceCulture);
            }
        }

        public static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }

        public static string EventAreaAlarm {
            get {
                return ResourceManager.GetString("EventAreaAlarm", resourceCulture);
            }
        }

        public static string EventAreaAlarmReset {
            get {
                return ResourceManager.GetString("EventAreaAlarmReset", resourceCulture);
            }
        }

        public static string EventAreaDis {
            get {
                return ResourceManager.GetString("EventAreaDis", resourceCulture);
            }
        }

        public static string EventAreaInt {
            get {
                return ResourceManager.GetString("EventAreaInt", resourceCulture);
            }
        }

        public static string EventAreaMemoryAlarm {
            get {
                return ResourceManager.GetString("EventAreaMemoryAlarm", resourceCulture);
            }
        }

        public static string EventAreaMemoryReset {
            get {
                return ResourceManager.GetString("EventAreaMemoryReset", resourceCulture);
            }
        }

        public static string EventAreaOn {
            get {
                return ResourceManager.GetString("EventAreaOn", resourceCulture);
            }
        }

        public static string EventAreaPar {
            get {
                return ResourceManager.GetString("EventAreaPar", resourceCulture);
            }
        }

        public static string EventAreaParA {
            get {
                return ResourceManager.GetString("EventAreaParA", resourceCulture);
            }
        }

        public static string EventAreaParB {
            get {
                return ResourceManager.GetString("EventAreaParB", resourceCulture);
            }
        }

        public static string EventAreaParC {
            get {
                return ResourceManager.GetString("EventAreaParC", resourceCulture);
            }
        }

        public static string EventAreaParD {
            get {
                return ResourceManager.GetString("EventAreaParD", resourceCulture);
            }
        }

        public static string EventAreaTot {
            get {
                return ResourceManager.GetString("EventAreaTot", resourceCulture);
            }
        }

        public static string ExcludingLine {
            get {
                return ResourceManager.GetString("ExcludingLine", resourceCulture);
            }
        }

        public static string ExcludingLines {
            get {
                return ResourceManager.GetString("ExcludingLines", resourceCulture);
            }
        }

        public static string ExternalTemperature {
            get {
                return ResourceManager.GetString("ExternalTemperature", resourceCulture);
            }
        }

        public static string FailOpErrorCodeDescription {
            get {
                return ResourceManager.GetString("FailOpErrorCodeDescription", resourceCulture);
            }
        }

        public static string FailOpNoConnectivityDescription {
            get {
                return ResourceManager.GetString("FailOpNoConnectivityDescription", resourceCulture);
            }
        }

        public static string FailedExportHistoricalDataText {
            get {
                return ResourceManager.GetString("FailedExportHistoricalDataText", resourceCulture);
            }
        }

        public static string FailedExportHistoricalDataTitle {
            get {
                return ResourceManager.GetString("FailedExportHistoricalDataTitle", resourceCulture);
            }
        }

        public static string Fan {
            get {
                return ResourceManager.GetString("Fan", resourceCulture);
            }
        }

        public static string FifthPhaseBaseSceneryTitle_1 {
            get {
                return ResourceManager.GetString("FifthPhaseBaseSceneryTitle_1", resourceCulture);
            }
        }

        public static string FifthPhaseBaseSceneryTitle_2 {
            get {
                return ResourceManager.GetString("FifthPhaseBaseSceneryTitle_2", resourceCulture);
            }
        }

        public static string FifthPhaseBaseSceneryTitle_3 {
            get {
                return ResourceManager.GetString("FifthPhaseBaseSceneryTitle_3", resourceCulture);
            }
        }

        public static string FifthPhaseSceneryString1 {
            get {
                return ResourceManager.GetString("FifthPhaseSceneryString1", resourceCulture);
            }
        }

        public static string FifthPhaseSceneryString2 {
            get {
                return ResourceManager.GetString("FifthPhaseSceneryString2", resourceCulture);
            }
        }

        public static string FifthPhaseSceneryString3 {
            get {
                return ResourceManager.GetString("FifthPhaseSceneryString3", resourceCulture);
            }
        }

        public static string FifthPhaseSceneryString4 {
            get {
                return ResourceManager.GetString("FifthPhaseSceneryString4", resourceCulture);
            }
        }

        public static string FifthPhaseSceneryString5 {
            get {
                return ResourceManager.GetString("FifthPhaseSceneryString5", resourceCulture);
            }
        }

        public static string FifthPhaseScenery_1 {
            get {
                return ResourceManager.GetString("FifthPhaseScenery_1", resourceCulture);
            }
        }

        public static string FifthPhaseScenery_2 {
            get {
                return ResourceManager.GetString("FifthPhaseScenery_2", resourceCulture);
            }
        }

        public static string FirstPhaseCreateScenery_2 {
            get {
                return ResourceManager.GetString("FirstPhaseCreateScenery_2", resourceCulture);
            }
        }

        public static string FirstPhaseSceneryCreationSuggestion {
            get {
                return ResourceManager.GetString("FirstPhaseSceneryCreationSuggestion", resourceCulture);
            }
        }

        public static string FirstPhaseSceneryEditSuggestion {
            get {
                return ResourceManager.GetString("FirstPhaseSceneryEditSuggestion", resourceCulture);
            }
        }

        public static string FirstPhaseScenery_1 {
            get {
                return ResourceManager.GetString("FirstPhaseScenery_1", resourceCulture);
            }
        }

        public static string FirstPhaseScenery_2 {
            get {
                return ResourceManager.GetString("FirstPhaseScenery_2", resourceCulture);
            }
        }

        public static string FitKey {
            get {
                return ResourceManager.GetString("FitKey", resourceCulture);
            }
        }

        public static string ForcedOff {
            get {
                return ResourceManager.GetString("ForcedOff", resourceCulture);
            }
        }

        public static string ForcedOn {
            get {
                return ResourceManager.GetString("ForcedOn", resourceCulture);
            }
        }

        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }

        public static string GatewayNotReachable {
            get {
                return ResourceManager.GetString("GatewayNotReachable", resourceCulture);
            }
        }

        public static string GeneralOptionsTitle {
            get {
                return ResourceManager.GetString("GeneralOptionsTitle", resourceCulture);
            }
        }

        public static string Generic {
            get {
                return ResourceManager.GetString("Generic", resourceCulture);
            }
        }

        public static string GenerircErrorIpconnectorT1 {
            get {
                return ResourceManager.GetString("GenerircErrorIpconnectorT1", resourceCulture);
            }
        }

        public static string GreaterThan {
            get {
                return ResourceManager.GetString("GreaterThan", resourceCulture);
            }
        }

        public static string Heat {
            get {
                return ResourceManager.GetString("Heat", resourceCulture);
            }
        }

        public static string HomeKitIcon {
            get {
                return ResourceManager.GetString("HomeKitIcon", resourceCulture);
            }
        }

        public static string HomeText {
            get {
                return ResourceManager.GetString("HomeText", resourceCulture);
            }
        }

        public static string HoursUnitMeasure {
            get {
                return ResourceManager.GetString("HoursUnitMeasure", resourceCulture);
            }
        }

        public static string Humidity {
            get {
                return ResourceManager.GetString("Humidity", resourceCulture);
            }
        }

        public static string IconCommandOnOff {
            get {
                return ResourceManager.GetString("IconCommandOnOff", resourceCulture);
            }
        }

        public static string ImmediateStartTitle {
            get {
                return ResourceManager.GetString("ImmediateStartTitle", resourceCulture);
            }
        }

        public static string ImmediateStopTitle {
            get {
                return ResourceManager.GetString("ImmediateStopTitle", resourceCulture);
            }
        }

        public static string ImpossibleToGoOnDescription {
            get {
                return ResourceManager.GetString("ImpossibleToGoOnDescription", resourceCulture);
            }
        }

        public static string ImpossibleTogoOnTitle {
            get {
                return ResourceManager.GetString("ImpossibleTogoOnTitle", resourceCulture);
            }
        }

        public static string InLineaWithText {
            get {
                return ResourceManager.GetString("InLineaWithText", resourceCulture);
            }
        }

        public static string InfoDeviceTitle {
            get {
                return ResourceManager.GetString("InfoDeviceTitle", resourceCulture);
            }
        }

        public static string InfoPlantTitle {
            get {
                return ResourceManager.GetString("InfoPlantTitle", resourceCulture);
            }
        }

        public static string InsertNameBottomPlaceHolder {
            get {
                return ResourceManager.GetString("InsertNameBottomPlaceHolder", resourceCulture);
            }
        }

        public static string Integrazioni {
            get {
                return ResourceManager.GetString("Integrazioni", resourceCulture);
            }
        }

        public static string Intensity {
            get {
                return ResourceManager.GetString("Intensity", resourceCulture);
            }
        }

        public static string IntercomsFavourite {
            get {
                return ResourceManager.GetString("IntercomsFavourite", resourceCulture);
            }
        }

        public static string InterfaceContact {
            get {
                return ResourceManager.GetString("InterfaceContact", resourceCulture);
            }
        }

        public static string IrrigationActiveOutput {
            get {
                return ResourceManager.GetString("IrrigationActiveOutput", resourceCulture);
            }
        }

        public static string IrrigationChooseOutputTitle {
            get {
                return ResourceManager.GetString("IrrigationChooseOutputTitle", resourceCulture);
            }
        }

        public static string IrrigationFullDuration {
            get {
                return ResourceManager.GetString("IrrigationFullDuration", resourceCulture);
            }
        }

        public static string IrrigationOutput {
            get {
                return ResourceManager.GetString("IrrigationOutput", resourceCulture);
            }
        }

        public static string IrrigationSetDurationTitle {
            get {
                return ResourceManager.GetString("IrrigationSetDurationTitle", resourceCulture);
            }
        }

        public static string IrrigationTitle {
            get {
                return ResourceManager.GetString("IrrigationTitle", resourceCulture);
            }
        }

        public static string LText {
            get {
                return ResourceManager.GetString("LText", resourceCulture);
            }
        }

        public static string LampadeHue {
            get {
                return ResourceManager.GetString("LampadeHue", resourceCulture);
            }
        }

        public static string LgChangeButtonText {
            get {
                return ResourceManager.GetString("LgChangeButtonText", resourceCulture);
            }
        }

        public static string LgHorizontalSwing {
            get {
                return ResourceManager.GetString("LgHorizontalSwing", resourceCulture);
            }
        }

        public static string LgHorizontalSwirl {
            get {
                return ResourceManager.GetString("LgHorizontalSwirl", resourceCulture);
            }
        }

        public static string LgVerticalSwing {
            get {
                return ResourceManager.GetString("LgVerticalSwing", resourceCulture);
            }
        }

        public static string LgVerticalSwirl {
            get {
                return ResourceManager.GetString("LgVerticalSwirl", resourceCulture);
            }
        }

        public static string LightAggregatorTitle {
            get {
                return ResourceManager.GetString("LightAggregatorTitle", resourceCulture);
            }
        }

        public static string LightDetailsDefaultTitle {
            get {
                return ResourceManager.GetString("LightDetailsDefaultTitle", resourceCulture);
            }
        }

        public static string LocalSettings {
            get {
                return ResourceManager.GetString("LocalSettings", resourceCulture);
            }
        }

        public static string LogicProgramPeriodicSubTitle {
            get {
                return ResourceManager.GetString("LogicProgramPeriodicSubTitle", resourceCulture);
            }
        }

        public static string LogicProgramTitle {
            get {
                return ResourceManager.GetString("LogicProgramTitle", resourceCulture);
            }
        }

        public static string LogicProgramWeeklySubTitle {
            get {
                return ResourceManager.GetString("LogicProgramWeeklySubTitle", resourceCulture);
            }
        }

        public static string LowerThan {
            get {
                return ResourceManager.GetString("LowerThan", resourceCulture);
            }
        }

        public static string Luminosity {
            get {
                return ResourceManager.GetString("Luminosity", resourceCulture);
            }
        }

        public static string LuminosityUnitMeasure {
            get {
                return ResourceManager.GetString("LuminosityUnitMeasure", resourceCulture);
            }
        }

        public static string ManageAppsNotInstalled {
            get {
                return ResourceManager.GetString("ManageAppsNotInstalled", resourceCulture);
            }
        }

        public static string ManageAppsTitle {
            get {
                return ResourceManager.GetString("ManageAppsTitle", resourceCulture);
            }
        }

        public static string ManageAppsUpdateAvailable {
            get {
                return ResourceManager.GetString("ManageAppsUpdateAvailable", resourceCulture);
            }
        }

        public static string ManageWebViewTitle {
            get {
                return ResourceManager.GetString("ManageWebViewTitle", resourceCulture);
            }
        }

        public static string Manual {
            get {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }

        public static string MaxTargaFavoritesError {
            get {
                return ResourceManager.GetString("MaxTargaFavoritesError", resourceCulture);
            }
        }

        public static string MinutesUnitMeasure {
            get {
                return ResourceManager.GetString("MinutesUnitMeasure", resourceCulture);
            }
        }

        public static string MitsubishiChangeButtonText {
            get {
                return ResourceManager.GetString("MitsubishiChangeButtonText", resourceCulture);
            }
        }

        public static string MitsubishiChangeModalityPageTitle {
            get {
                return ResourceManager.GetString("MitsubishiChangeModalityPageTitle", resourceCulture);
            }
        }

        public static string MitsubishiEditButtonText {
            get {
                return ResourceManager.GetString("MitsubishiEditButtonText", resourceCulture);
            }
        }

        public static string MitsubishiSlatPageTitle {
            get {
                return ResourceManager.GetString("MitsubishiSlatPageTitle", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerAuto {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerAuto", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerHorizontal {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerHorizontal", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerPos1 {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerPos1", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerPos2 {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerPos2", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerPos3 {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerPos3", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerPos4 {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerPos4", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerPos5 {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerPos5", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerSwing {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerSwing", resourceCulture);
            }
        }

        public static string MitsubishiSlatPickerVertical {
            get {
                return ResourceManager.GetString("MitsubishiSlatPickerVertical", resourceCulture);
            }
        }

        public static string ModifyAppAmbientTitle {
            get {
                return ResourceManager.GetString("ModifyAppAmbientTitle", resourceCulture);
            }
        }

        public static string MondayToFriday {
            get {
                return ResourceManager.GetString("MondayToFriday", resourceCulture);
            }
        }

        public static string MonitoredLines {
            get {
                return ResourceManager.GetString("MonitoredLines", resourceCulture);
            }
        }

        public static string NameString {
            get {
                return ResourceManager.GetString("NameString", resourceCulture);
            }
        }

        public static string NetOptionsTitle {
            get {
                return ResourceManager.GetString("NetOptionsTitle", resourceCulture);
            }
        }

        public static string NeutralArea {
            get {
                return ResourceManager.GetString("NeutralArea", resourceCulture);
            }
        }

        public static string NewMissedCallNotificationRowTitle {
            get {
                return ResourceManager.GetString("NewMissedCallNotificationRowTitle", resourceCulture);
            }
        }

        public static string NewTextMessageNotificationRowTitle {
            get {
                return ResourceManager.GetString("NewTextMessageNotificationRowTitle", resourceCulture);
            }
        }

        public static string NewVideoMessageNotificationRowTitle {
            get {
                return ResourceManager.GetString("NewVideoMessageNotificationRowTitle", resourceCulture);
            }
        }

        public static string NoCameraIconTitle {
            get {
                return ResourceManager.GetString("NoCameraIconTitle", resourceCulture);
            }
        }

        public static string NoNotificationSubtitle {
            get {
                return ResourceManager.GetString("NoNotificationSubtitle", resourceCulture);
            }
        }

        public static string NoNotificationTitle {
            get {
                return ResourceManager.GetString("NoNotificationTitle", resourceCulture);
            }
        }

        public static string NoTimeoutSetted {
            get {
                return ResourceManager.GetString("NoTimeoutSetted", resourceCulture);
            }
        }

        public static string NoWantPhysicButton {
            get {
                return ResourceManager.GetString("NoWantPhysicButton", resourceCulture);
            }
        }

        public static string NotificationOptionsTitle {
            get {
                return ResourceManager.GetString("NotificationOptionsTitle", resourceCulture);
            }
        }

        public static string NotificationType_Fault {
            get {
                return ResourceManager.GetString("NotificationType_Fault", resourceCulture);
            }
        }

        public static string NowWeather {
            get {
                return ResourceManager.GetString("NowWeather", resourceCulture);
            }
        }

        public static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }

        public static string OffModality {
            get {
                return ResourceManager.GetString("OffModality", resourceCulture);
            }
        }

        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }

        public static string OnOffTitle {
            get {
                return ResourceManager.GetString("OnOffTitle", resourceCulture);
            }
        }

        public static string PercentageUnitMeasure {
            get {
                return ResourceManager.GetString("PercentageUnitMeasure", resourceCulture);
            }
        }

        public static string PeriodicSliceLimitReached {
            get {
                return ResourceManager.GetString("PeriodicSliceLimitReached", resourceCulture);
            }
        }

        public static string WarningString {
            get {
                return ResourceManager.GetString("WarningString", resourceCulture);
            }
        }

        public static string WatchKey {
            get {
                return ResourceManager.GetString("WatchKey", resourceCulture);
            }
        }

        public static string WeatherAbsoluteValue {
            get {
                return ResourceManager.GetString("WeatherAbsoluteValue", resourceCulture);
            }
        }

        public static string WeatherDailyValue {
            get {
                return ResourceManager.GetString("WeatherDailyValue", resourceCulture);
            }
        }

        public static string WeatherFavorite {
            get {
                return ResourceManager.GetString("WeatherFavorite", resourceCulture);
            }
        }

        public static string WeatherMeasured {
            get {
                return ResourceManager.GetString("WeatherMeasured", resourceCulture);
            }
        }

        public static string WeatherNoRaining {
            get {
                return ResourceManager.GetString("WeatherNoRaining", resourceCulture);
            }
        }

        public static string WeatherOtherStations {
            get {
                return ResourceManager.GetString("WeatherOtherStations", resourceCulture);
            }
        }

        public static string WeatherRaining {
            get {
                return ResourceManager.GetString("WeatherRaining", resourceCulture);
            }
        }

        public static string WeatherReset {
            get {
                return ResourceManager.GetString("WeatherReset", resourceCulture);
            }
        }

        public static string WeeklySliceLimitReached {
            get {
                return ResourceManager.GetString("WeeklySliceLimitReached", resourceCulture);
            }
        }

        public static string WheatherStation {
            get {
                return ResourceManager.GetString("WheatherStation", resourceCulture);
            }
        }

        public static string WindSpeed {
            get {
                return ResourceManager.GetString("WindSpeed", resourceCulture);
            }
        }

        public static string WindUnitMeasure {
            get {
                return ResourceManager.GetString("WindUnitMeasure", resourceCulture);
            }
        }

        public static string Winter {
            get {
                return ResourceManager.GetString("Winter", resourceCulture);
            }
        }

        public static string ZoneAlarmTitle {
            get {
                return ResourceManager.GetString("ZoneAlarmTitle", resourceCulture);
            }
        }

        public static string ZoneMaskAlarmNotificationRowTitle {
            get {
                return ResourceManager.GetString("ZoneMaskAlarmNotificationRowTitle", resourceCulture);
            }
        }

        public static string ZoneMemoryAlarmTitle {
            get {
                return ResourceManager.GetString("ZoneMemoryAlarmTitle", resourceCulture);
            }
        }

        public static string ZoneTamperAlarmNotificationRowTitle {
            get {
                return ResourceManager.GetString("ZoneTamperAlarmNotificationRowTitle", resourceCulture);
            }
        }

        public static string hourText {
            get {
                return ResourceManager.GetString("hourText", resourceCulture);
            }
        }

        public static string kJText {
            get {
                return ResourceManager.GetString("kJText", resourceCulture);
            }
        }

        public static string kWText {
            get {
                return ResourceManager.GetString("kWText", resourceCulture);
            }
        }

        public static string kWhText {
            get {
                return ResourceManager.GetString("kWhText", resourceCulture);
            }
        }

        public static string kcalText {
            get {
                return ResourceManager.GetString("kcalText", resourceCulture);
            }
        }

        public static string m3Text {
            get {
                return ResourceManager.GetString("m3Text", resourceCulture);
            }
        }

        public static string minuteText {
            get {
                return ResourceManager.GetString("minuteText", resourceCulture);
            }
        }

        public static string DeleteCameraSubtitle {
            get {
                return ResourceManager.GetString("DeleteCameraSubtitle", resourceCulture);
            }
        }

        public static string DeleteCameraTitle {
            get {
                return ResourceManager.GetString("DeleteCameraTitle", resourceCulture);
            }
        }
    }
}
