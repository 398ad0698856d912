namespace ByMeLib.Resx {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources {
        
        public static string Permission3 {
            get {
                return ResourceManager.GetString("Permission3", resourceCulture);
            }
        }
        
        public static string Permission4 {
            get {
                return ResourceManager.GetString("Permission4", resourceCulture);
            }
        }
        
        public static string Permission5 {
            get {
                return ResourceManager.GetString("Permission5", resourceCulture);
            }
        }
        
        public static string Permission6 {
            get {
                return ResourceManager.GetString("Permission6", resourceCulture);
            }
        }
        
        public static string Permission7 {
            get {
                return ResourceManager.GetString("Permission7", resourceCulture);
            }
        }
        
        public static string Permission8 {
            get {
                return ResourceManager.GetString("Permission8", resourceCulture);
            }
        }
        
        public static string Permission9 {
            get {
                return ResourceManager.GetString("Permission9", resourceCulture);
            }
        }
        
        public static string PermissionAccess1 {
            get {
                return ResourceManager.GetString("PermissionAccess1", resourceCulture);
            }
        }
        
        public static string PermissionAccess2 {
            get {
                return ResourceManager.GetString("PermissionAccess2", resourceCulture);
            }
        }
        
        public static string PermissionAccessesPageSubtitle {
            get {
                return ResourceManager.GetString("PermissionAccessesPageSubtitle", resourceCulture);
            }
        }
        
        public static string PermissionAccessesPageTitle {
            get {
                return ResourceManager.GetString("PermissionAccessesPageTitle", resourceCulture);
            }
        }
        
        public static string PermissionConflict {
            get {
                return ResourceManager.GetString("PermissionConflict", resourceCulture);
            }
        }
        
        public static string PermissionsRationale {
            get {
                return ResourceManager.GetString("PermissionsRationale", resourceCulture);
            }
        }
        
        public static string Personalizza {
            get {
                return ResourceManager.GetString("Personalizza", resourceCulture);
            }
        }
        
        public static string Phase1 {
            get {
                return ResourceManager.GetString("Phase1", resourceCulture);
            }
        }
        
        public static string Phase2 {
            get {
                return ResourceManager.GetString("Phase2", resourceCulture);
            }
        }
        
        public static string Phase3 {
            get {
                return ResourceManager.GetString("Phase3", resourceCulture);
            }
        }
        
        public static string PhilipsDimmerName {
            get {
                return ResourceManager.GetString("PhilipsDimmerName", resourceCulture);
            }
        }
        
        public static string PhilipsDimmerRgbName {
            get {
                return ResourceManager.GetString("PhilipsDimmerRgbName", resourceCulture);
            }
        }
        
        public static string PhilipsDynamicDimmerName {
            get {
                return ResourceManager.GetString("PhilipsDynamicDimmerName", resourceCulture);
            }
        }
        
        public static string PhilipsDynamicDimmerRgbName {
            get {
                return ResourceManager.GetString("PhilipsDynamicDimmerRgbName", resourceCulture);
            }
        }
        
        public static string PhilipsHue {
            get {
                return ResourceManager.GetString("PhilipsHue", resourceCulture);
            }
        }
        
        public static string PhilipsHueCreateAppError {
            get {
                return ResourceManager.GetString("PhilipsHueCreateAppError", resourceCulture);
            }
        }
        
        public static string PhilipsHueDeleteAppError {
            get {
                return ResourceManager.GetString("PhilipsHueDeleteAppError", resourceCulture);
            }
        }
        
        public static string PhilipsHueLampsRefreshErrorDescription {
            get {
                return ResourceManager.GetString("PhilipsHueLampsRefreshErrorDescription", resourceCulture);
            }
        }
        
        public static string PhilipsHueModifyAppError {
            get {
                return ResourceManager.GetString("PhilipsHueModifyAppError", resourceCulture);
            }
        }
        
        public static string PhilipsSwitchName {
            get {
                return ResourceManager.GetString("PhilipsSwitchName", resourceCulture);
            }
        }
        
        public static string PhoneCallPopupTitle {
            get {
                return ResourceManager.GetString("PhoneCallPopupTitle", resourceCulture);
            }
        }
        
        public static string PhoneNumbersHandling {
            get {
                return ResourceManager.GetString("PhoneNumbersHandling", resourceCulture);
            }
        }
        
        public static string PhoneNumbersSet {
            get {
                return ResourceManager.GetString("PhoneNumbersSet", resourceCulture);
            }
        }
        
        public static string PhysicButtonTypeDownKey {
            get {
                return ResourceManager.GetString("PhysicButtonTypeDownKey", resourceCulture);
            }
        }
        
        public static string PhysicButtonTypeUpKey {
            get {
                return ResourceManager.GetString("PhysicButtonTypeUpKey", resourceCulture);
            }
        }
        
        public static string PidSettingsDescription {
            get {
                return ResourceManager.GetString("PidSettingsDescription", resourceCulture);
            }
        }
        
        public static string PinErrorMessage {
            get {
                return ResourceManager.GetString("PinErrorMessage", resourceCulture);
            }
        }
        
        public static string PinLengthError {
            get {
                return ResourceManager.GetString("PinLengthError", resourceCulture);
            }
        }
        
        public static string PlaceholderAPN {
            get {
                return ResourceManager.GetString("PlaceholderAPN", resourceCulture);
            }
        }
        
        public static string PlaceholderName {
            get {
                return ResourceManager.GetString("PlaceholderName", resourceCulture);
            }
        }
        
        public static string PlaceholderPassword {
            get {
                return ResourceManager.GetString("PlaceholderPassword", resourceCulture);
            }
        }
        
        public static string PlacePhilipsHueTitle {
            get {
                return ResourceManager.GetString("PlacePhilipsHueTitle", resourceCulture);
            }
        }
        
        public static string Placing {
            get {
                return ResourceManager.GetString("Placing", resourceCulture);
            }
        }
        
        public static string PlantAdded {
            get {
                return ResourceManager.GetString("PlantAdded", resourceCulture);
            }
        }
        
        public static string PlantAddedSubtitle {
            get {
                return ResourceManager.GetString("PlantAddedSubtitle", resourceCulture);
            }
        }
        
        public static string PlantAnomalies {
            get {
                return ResourceManager.GetString("PlantAnomalies", resourceCulture);
            }
        }
        
        public static string PlantDeletedSubtitle1 {
            get {
                return ResourceManager.GetString("PlantDeletedSubtitle1", resourceCulture);
            }
        }
        
        public static string PlantDeletedSubtitle2 {
            get {
                return ResourceManager.GetString("PlantDeletedSubtitle2", resourceCulture);
            }
        }
        
        public static string PlantDeletedTitle {
            get {
                return ResourceManager.GetString("PlantDeletedTitle", resourceCulture);
            }
        }
        
        public static string PlantLabel {
            get {
                return ResourceManager.GetString("PlantLabel", resourceCulture);
            }
        }
        
        public static string PlantName {
            get {
                return ResourceManager.GetString("PlantName", resourceCulture);
            }
        }
        
        public static string PlantNotAdded {
            get {
                return ResourceManager.GetString("PlantNotAdded", resourceCulture);
            }
        }
        
        public static string PlantNotAddedSubtitle {
            get {
                return ResourceManager.GetString("PlantNotAddedSubtitle", resourceCulture);
            }
        }
        
        public static string Plants {
            get {
                return ResourceManager.GetString("Plants", resourceCulture);
            }
        }
        
        public static string PlantsManagement {
            get {
                return ResourceManager.GetString("PlantsManagement", resourceCulture);
            }
        }
        
        public static string PlantsManagementSubtitle {
            get {
                return ResourceManager.GetString("PlantsManagementSubtitle", resourceCulture);
            }
        }
        
        public static string PlantsPageLoadingSubtitle {
            get {
                return ResourceManager.GetString("PlantsPageLoadingSubtitle", resourceCulture);
            }
        }
        
        public static string PlantsPageLoadingTitle {
            get {
                return ResourceManager.GetString("PlantsPageLoadingTitle", resourceCulture);
            }
        }
        
        public static string PlantsPageSubtitle {
            get {
                return ResourceManager.GetString("PlantsPageSubtitle", resourceCulture);
            }
        }
        
        public static string PlantsPageTitle {
            get {
                return ResourceManager.GetString("PlantsPageTitle", resourceCulture);
            }
        }
        
        public static string PlantsState {
            get {
                return ResourceManager.GetString("PlantsState", resourceCulture);
            }
        }
        
        public static string PlantUID {
            get {
                return ResourceManager.GetString("PlantUID", resourceCulture);
            }
        }
        
        public static string PlantUsers {
            get {
                return ResourceManager.GetString("PlantUsers", resourceCulture);
            }
        }
        
        public static string PlateKey {
            get {
                return ResourceManager.GetString("PlateKey", resourceCulture);
            }
        }
        
        public static string PlateString {
            get {
                return ResourceManager.GetString("PlateString", resourceCulture);
            }
        }
        
        public static string PlaylistText {
            get {
                return ResourceManager.GetString("PlaylistText", resourceCulture);
            }
        }
        
        public static string Poll {
            get {
                return ResourceManager.GetString("Poll", resourceCulture);
            }
        }
        
        public static string PopUpSuggestion_Mobile {
            get {
                return ResourceManager.GetString("PopUpSuggestion_Mobile", resourceCulture);
            }
        }
        
        public static string PortraitPrelievoSecondTitlePage {
            get {
                return ResourceManager.GetString("PortraitPrelievoSecondTitlePage", resourceCulture);
            }
        }
        
        public static string PositionIconsAmbientViewTitle {
            get {
                return ResourceManager.GetString("PositionIconsAmbientViewTitle", resourceCulture);
            }
        }
        
        public static string PositionImageAmbientViewTitle {
            get {
                return ResourceManager.GetString("PositionImageAmbientViewTitle", resourceCulture);
            }
        }
        
        public static string PoupUpSuggestion {
            get {
                return ResourceManager.GetString("PoupUpSuggestion", resourceCulture);
            }
        }
        
        public static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        public static string PrelievoSecondTitlePage {
            get {
                return ResourceManager.GetString("PrelievoSecondTitlePage", resourceCulture);
            }
        }
        
        public static string PrelievoStackLineChartSubtitle {
            get {
                return ResourceManager.GetString("PrelievoStackLineChartSubtitle", resourceCulture);
            }
        }
        
        public static string PrelievoStackLineChartTitle {
            get {
                return ResourceManager.GetString("PrelievoStackLineChartTitle", resourceCulture);
            }
        }
        
        public static string PrelievoTitleIcon {
            get {
                return ResourceManager.GetString("PrelievoTitleIcon", resourceCulture);
            }
        }
        
        public static string PrelievoTitlePage {
            get {
                return ResourceManager.GetString("PrelievoTitlePage", resourceCulture);
            }
        }
        
        public static string Pressure {
            get {
                return ResourceManager.GetString("Pressure", resourceCulture);
            }
        }
        
        public static string PressureUnitMeasure {
            get {
                return ResourceManager.GetString("PressureUnitMeasure", resourceCulture);
            }
        }
        
        public static string PrivacyPolicy {
            get {
                return ResourceManager.GetString("PrivacyPolicy", resourceCulture);
            }
        }
        
        public static string ProcedButtontext {
            get {
                return ResourceManager.GetString("ProcedButtontext", resourceCulture);
            }
        }
        
        public static string ProductDetailsDescription {
            get {
                return ResourceManager.GetString("ProductDetailsDescription", resourceCulture);
            }
        }
        
        public static string ProductionChartTitle {
            get {
                return ResourceManager.GetString("ProductionChartTitle", resourceCulture);
            }
        }
        
        public static string ProduzioneTitleIcon {
            get {
                return ResourceManager.GetString("ProduzioneTitleIcon", resourceCulture);
            }
        }
        
        public static string ProduzioneTitlePage {
            get {
                return ResourceManager.GetString("ProduzioneTitlePage", resourceCulture);
            }
        }
        
        public static string ProgressDescriptionError {
            get {
                return ResourceManager.GetString("ProgressDescriptionError", resourceCulture);
            }
        }
        
        public static string ProgressPageTitleCompleted {
            get {
                return ResourceManager.GetString("ProgressPageTitleCompleted", resourceCulture);
            }
        }
        
        public static string ProgressPageTitleError {
            get {
                return ResourceManager.GetString("ProgressPageTitleError", resourceCulture);
            }
        }
        
        public static string ProgressPageTitleRunning {
            get {
                return ResourceManager.GetString("ProgressPageTitleRunning", resourceCulture);
            }
        }
        
        public static string ProportionalBand {
            get {
                return ResourceManager.GetString("ProportionalBand", resourceCulture);
            }
        }
        
        public static string ProportionalBandDescription {
            get {
                return ResourceManager.GetString("ProportionalBandDescription", resourceCulture);
            }
        }
        
        public static string Protection {
            get {
                return ResourceManager.GetString("Protection", resourceCulture);
            }
        }
        
        public static string Prova {
            get {
                return ResourceManager.GetString("Prova", resourceCulture);
            }
        }
        
        public static string PSTNNoLine {
            get {
                return ResourceManager.GetString("PSTNNoLine", resourceCulture);
            }
        }
        
        public static string RainAmount {
            get {
                return ResourceManager.GetString("RainAmount", resourceCulture);
            }
        }
        
        public static string RainAmountUnitMeasure {
            get {
                return ResourceManager.GetString("RainAmountUnitMeasure", resourceCulture);
            }
        }
        
        public static string RebootRequiredDescription {
            get {
                return ResourceManager.GetString("RebootRequiredDescription", resourceCulture);
            }
        }
        
        public static string RebootRequiredTitle {
            get {
                return ResourceManager.GetString("RebootRequiredTitle", resourceCulture);
            }
        }
        
        public static string RebootRequiredTitle_Duplicate_1_ {
            get {
                return ResourceManager.GetString("RebootRequiredTitle_Duplicate[1]", resourceCulture);
            }
        }
        
        public static string RecivedCallString {
            get {
                return ResourceManager.GetString("RecivedCallString", resourceCulture);
            }
        }
        
        public static string RecordingNewMessage {
            get {
                return ResourceManager.GetString("RecordingNewMessage", resourceCulture);
            }
        }
        
        public static string Red {
            get {
                return ResourceManager.GetString("Red", resourceCulture);
            }
        }
        
        public static string Reduction {
            get {
                return ResourceManager.GetString("Reduction", resourceCulture);
            }
        }
        
        public static string RefusedCallString {
            get {
                return ResourceManager.GetString("RefusedCallString", resourceCulture);
            }
        }
        
        public static string RegisterDelayString {
            get {
                return ResourceManager.GetString("RegisterDelayString", resourceCulture);
            }
        }
        
        public static string RegisterDeviceText {
            get {
                return ResourceManager.GetString("RegisterDeviceText", resourceCulture);
            }
        }
        
        public static string RegisterDeviceTitle {
            get {
                return ResourceManager.GetString("RegisterDeviceTitle", resourceCulture);
            }
        }
        
        public static string RegisteredDevice {
            get {
                return ResourceManager.GetString("RegisteredDevice", resourceCulture);
            }
        }
        
        public static string RegisterSuggestion {
            get {
                return ResourceManager.GetString("RegisterSuggestion", resourceCulture);
            }
        }
        
        public static string RegisterTitle {
            get {
                return ResourceManager.GetString("RegisterTitle", resourceCulture);
            }
        }
        
        public static string RegistredMessage {
            get {
                return ResourceManager.GetString("RegistredMessage", resourceCulture);
            }
        }
        
        public static string RegistredMessageVGIP {
            get {
                return ResourceManager.GetString("RegistredMessageVGIP", resourceCulture);
            }
        }
        
        public static string RegistrySettingTitle {
            get {
                return ResourceManager.GetString("RegistrySettingTitle", resourceCulture);
            }
        }
        
        public static string RegistryString {
            get {
                return ResourceManager.GetString("RegistryString", resourceCulture);
            }
        }
        
        public static string RegulationAlgorithm {
            get {
                return ResourceManager.GetString("RegulationAlgorithm", resourceCulture);
            }
        }
        
        public static string RegulationAlgorithmDescription {
            get {
                return ResourceManager.GetString("RegulationAlgorithmDescription", resourceCulture);
            }
        }
        
        public static string RegulationAlgorithmOnOffDescription {
            get {
                return ResourceManager.GetString("RegulationAlgorithmOnOffDescription", resourceCulture);
            }
        }
        
        public static string RegulationAlgorithmPid {
            get {
                return ResourceManager.GetString("RegulationAlgorithmPid", resourceCulture);
            }
        }
        
        public static string RelayType {
            get {
                return ResourceManager.GetString("RelayType", resourceCulture);
            }
        }
        
        public static string RelayTypeDescription {
            get {
                return ResourceManager.GetString("RelayTypeDescription", resourceCulture);
            }
        }
        
        public static string Reload {
            get {
                return ResourceManager.GetString("Reload", resourceCulture);
            }
        }
        
        public static string RepeatNewPasswordTitle {
            get {
                return ResourceManager.GetString("RepeatNewPasswordTitle", resourceCulture);
            }
        }
        
        public static string ResetMemoryAlarmDoneTitle {
            get {
                return ResourceManager.GetString("ResetMemoryAlarmDoneTitle", resourceCulture);
            }
        }
        
        public static string ResetMemoryAlarmIconTitle {
            get {
                return ResourceManager.GetString("ResetMemoryAlarmIconTitle", resourceCulture);
            }
        }
        
        public static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        public static string RingtoneVolume {
            get {
                return ResourceManager.GetString("RingtoneVolume", resourceCulture);
            }
        }
        
        public static string Rising {
            get {
                return ResourceManager.GetString("Rising", resourceCulture);
            }
        }
        
        public static string SeldatixConnectionInterruptedText {
            get {
                return ResourceManager.GetString("SeldatixConnectionInterruptedText", resourceCulture);
            }
        }
        
        public static string SccessAddGateway {
            get {
                return ResourceManager.GetString("SccessAddGateway", resourceCulture);
            }
        }
        
        public static string SccessAddGatewaySuggestion {
            get {
                return ResourceManager.GetString("SccessAddGatewaySuggestion", resourceCulture);
            }
        }
        
        public static string Scenario {
            get {
                return ResourceManager.GetString("Scenario", resourceCulture);
            }
        }
        
        public static string SceneryAllByAlarmAreas {
            get {
                return ResourceManager.GetString("SceneryAllByAlarmAreas", resourceCulture);
            }
        }
        
        public static string SceneryTitle {
            get {
                return ResourceManager.GetString("SceneryTitle", resourceCulture);
            }
        }
        
        public static string SdCardAmbientViewPopupSubtitle {
            get {
                return ResourceManager.GetString("SdCardAmbientViewPopupSubtitle", resourceCulture);
            }
        }
        
        public static string SdCardAmbientViewPopupTitle {
            get {
                return ResourceManager.GetString("SdCardAmbientViewPopupTitle", resourceCulture);
            }
        }
        
        public static string SdCardNotPresentCustomBackGround {
            get {
                return ResourceManager.GetString("SdCardNotPresentCustomBackGround", resourceCulture);
            }
        }
        
        public static string SDOutOfMemoryNotificationRowTitle {
            get {
                return ResourceManager.GetString("SDOutOfMemoryNotificationRowTitle", resourceCulture);
            }
        }
        
        public static string SeasonCalibration {
            get {
                return ResourceManager.GetString("SeasonCalibration", resourceCulture);
            }
        }
        
        public static string SeasonCalibrationDescription {
            get {
                return ResourceManager.GetString("SeasonCalibrationDescription", resourceCulture);
            }
        }
        
        public static string SecondPhaseReplicateProgramming {
            get {
                return ResourceManager.GetString("SecondPhaseReplicateProgramming", resourceCulture);
            }
        }
        
        public static string SecondPhaseReplicateProgrammingSuggestion {
            get {
                return ResourceManager.GetString("SecondPhaseReplicateProgrammingSuggestion", resourceCulture);
            }
        }
        
        public static string SecondPhaseScenery_1 {
            get {
                return ResourceManager.GetString("SecondPhaseScenery_1", resourceCulture);
            }
        }
        
        public static string SecondPhaseScenery_2 {
            get {
                return ResourceManager.GetString("SecondPhaseScenery_2", resourceCulture);
            }
        }
        
        public static string SecondPhaseScenerySuggestion {
            get {
                return ResourceManager.GetString("SecondPhaseScenerySuggestion", resourceCulture);
            }
        }
        
        public static string SelectAplicationsHueTitle {
            get {
                return ResourceManager.GetString("SelectAplicationsHueTitle", resourceCulture);
            }
        }
        
        public static string SelectCallRingtonesTitle {
            get {
                return ResourceManager.GetString("SelectCallRingtonesTitle", resourceCulture);
            }
        }
        
        public static string SelectlightSceneryTitle {
            get {
                return ResourceManager.GetString("SelectlightSceneryTitle", resourceCulture);
            }
        }
        
        public static string SelectSource {
            get {
                return ResourceManager.GetString("SelectSource", resourceCulture);
            }
        }
        
        public static string SendAssociationMode {
            get {
                return ResourceManager.GetString("SendAssociationMode", resourceCulture);
            }
        }
        
        public static string SendConfig {
            get {
                return ResourceManager.GetString("SendConfig", resourceCulture);
            }
        }
        
        public static string SendingWeeklyProgrammingTitle {
            get {
                return ResourceManager.GetString("SendingWeeklyProgrammingTitle", resourceCulture);
            }
        }
        
        public static string SensorAlert {
            get {
                return ResourceManager.GetString("SensorAlert", resourceCulture);
            }
        }
        
        public static string SensoriAggregatorTitle {
            get {
                return ResourceManager.GetString("SensoriAggregatorTitle", resourceCulture);
            }
        }
        
        public static string SensoriOptionsTitle {
            get {
                return ResourceManager.GetString("SensoriOptionsTitle", resourceCulture);
            }
        }
        
        public static string SensorThresholdAlert {
            get {
                return ResourceManager.GetString("SensorThresholdAlert", resourceCulture);
            }
        }
        
        public static string SensorThresholdEqual {
            get {
                return ResourceManager.GetString("SensorThresholdEqual", resourceCulture);
            }
        }
        
        public static string SensorThresholdGreater {
            get {
                return ResourceManager.GetString("SensorThresholdGreater", resourceCulture);
            }
        }
        
        public static string SensorThresholdLower {
            get {
                return ResourceManager.GetString("SensorThresholdLower", resourceCulture);
            }
        }
        
        public static string SequenceKey {
            get {
                return ResourceManager.GetString("SequenceKey", resourceCulture);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        public static string SetAlertSensorPicker {
            get {
                return ResourceManager.GetString("SetAlertSensorPicker", resourceCulture);
            }
        }
        
        public static string SetDeviceNameEntry {
            get {
                return ResourceManager.GetString("SetDeviceNameEntry", resourceCulture);
            }
        }
        
        public static string SetDeviceNameTitle {
            get {
                return ResourceManager.GetString("SetDeviceNameTitle", resourceCulture);
            }
        }
        
        public static string SetMediaLenghtString {
            get {
                return ResourceManager.GetString("SetMediaLenghtString", resourceCulture);
            }
        }
        
        public static string SetNameText {
            get {
                return ResourceManager.GetString("SetNameText", resourceCulture);
            }
        }
        
        public static string SetOff {
            get {
                return ResourceManager.GetString("SetOff", resourceCulture);
            }
        }
        
        public static string SetOn {
            get {
                return ResourceManager.GetString("SetOn", resourceCulture);
            }
        }
        
        public static string SetPasswordEntryConfirmPassword {
            get {
                return ResourceManager.GetString("SetPasswordEntryConfirmPassword", resourceCulture);
            }
        }
        
        public static string SetPasswordEntryPassword {
            get {
                return ResourceManager.GetString("SetPasswordEntryPassword", resourceCulture);
            }
        }
        
        public static string SetPasswordSubtitle {
            get {
                return ResourceManager.GetString("SetPasswordSubtitle", resourceCulture);
            }
        }
        
        public static string SetPasswordTitle {
            get {
                return ResourceManager.GetString("SetPasswordTitle", resourceCulture);
            }
        }
        
        public static string SetpointLimit {
            get {
                return ResourceManager.GetString("SetpointLimit", resourceCulture);
            }
        }
        
        public static string SetpointLimitDescription {
            get {
                return ResourceManager.GetString("SetpointLimitDescription", resourceCulture);
            }
        }
        
        public static string SetpointLimitSummerDescription {
            get {
                return ResourceManager.GetString("SetpointLimitSummerDescription", resourceCulture);
            }
        }
        
        public static string SetpointLimitWinterDescription {
            get {
                return ResourceManager.GetString("SetpointLimitWinterDescription", resourceCulture);
            }
        }
        
        public static string SetpointNotValued {
            get {
                return ResourceManager.GetString("SetpointNotValued", resourceCulture);
            }
        }
        
        public static string SettedTimeoutString {
            get {
                return ResourceManager.GetString("SettedTimeoutString", resourceCulture);
            }
        }
        
        public static string SetThisNetworkText {
            get {
                return ResourceManager.GetString("SetThisNetworkText", resourceCulture);
            }
        }
        
        public static string SetTimeoutTitleString {
            get {
                return ResourceManager.GetString("SetTimeoutTitleString", resourceCulture);
            }
        }
        
        public static string SetupKey {
            get {
                return ResourceManager.GetString("SetupKey", resourceCulture);
            }
        }
        
        public static string SetWebViewAddress {
            get {
                return ResourceManager.GetString("SetWebViewAddress", resourceCulture);
            }
        }
        
        public static string SetWebViewDescription {
            get {
                return ResourceManager.GetString("SetWebViewDescription", resourceCulture);
            }
        }
        
        public static string SetWebViewName {
            get {
                return ResourceManager.GetString("SetWebViewName", resourceCulture);
            }
        }
        
        public static string SetWebViewTitle {
            get {
                return ResourceManager.GetString("SetWebViewTitle", resourceCulture);
            }
        }
        
        public static string ShortHourUnitMeasure {
            get {
                return ResourceManager.GetString("ShortHourUnitMeasure", resourceCulture);
            }
        }
        
        public static string ShortMinutesUnitMeasure {
            get {
                return ResourceManager.GetString("ShortMinutesUnitMeasure", resourceCulture);
            }
        }
        
        public static string ShortSecondUnitMeasure {
            get {
                return ResourceManager.GetString("ShortSecondUnitMeasure", resourceCulture);
            }
        }
        
        public static string ShutterAggregatorTitle {
            get {
                return ResourceManager.GetString("ShutterAggregatorTitle", resourceCulture);
            }
        }
        
        public static string ShutterAggregatorTopTitlePlural {
            get {
                return ResourceManager.GetString("ShutterAggregatorTopTitlePlural", resourceCulture);
            }
        }
        
        public static string ShutterAggregatorTopTitleSingular {
            get {
                return ResourceManager.GetString("ShutterAggregatorTopTitleSingular", resourceCulture);
            }
        }
        
        public static string ShutterDecrease {
            get {
                return ResourceManager.GetString("ShutterDecrease", resourceCulture);
            }
        }
        
        public static string ShutterDetailsDefaultTitle {
            get {
                return ResourceManager.GetString("ShutterDetailsDefaultTitle", resourceCulture);
            }
        }
        
        public static string ShutterIncrease {
            get {
                return ResourceManager.GetString("ShutterIncrease", resourceCulture);
            }
        }
        
        public static string ShutterPositionDetailCurtainTitle {
            get {
                return ResourceManager.GetString("ShutterPositionDetailCurtainTitle", resourceCulture);
            }
        }
        
        public static string ShutterPositionDetailShutterTitle {
            get {
                return ResourceManager.GetString("ShutterPositionDetailShutterTitle", resourceCulture);
            }
        }
        
        public static string ShutterSliderTitle {
            get {
                return ResourceManager.GetString("ShutterSliderTitle", resourceCulture);
            }
        }
        
        public static string ShutterStop {
            get {
                return ResourceManager.GetString("ShutterStop", resourceCulture);
            }
        }
        
        public static string ShutterWithoutPositionDetailCurtainTitle {
            get {
                return ResourceManager.GetString("ShutterWithoutPositionDetailCurtainTitle", resourceCulture);
            }
        }
        
        public static string ShutterWithoutPositionDetailShutterTitle {
            get {
                return ResourceManager.GetString("ShutterWithoutPositionDetailShutterTitle", resourceCulture);
            }
        }
        
        public static string SignalStrengthText {
            get {
                return ResourceManager.GetString("SignalStrengthText", resourceCulture);
            }
        }
        
        public static string SilentModeString {
            get {
                return ResourceManager.GetString("SilentModeString", resourceCulture);
            }
        }
        
        public static string SipRegister {
            get {
                return ResourceManager.GetString("SipRegister", resourceCulture);
            }
        }
        
        public static string SipRegisterDescription {
            get {
                return ResourceManager.GetString("SipRegisterDescription", resourceCulture);
            }
        }
        
        public static string SipRemovedError {
            get {
                return ResourceManager.GetString("SipRemovedError", resourceCulture);
            }
        }
        
        public static string SipRemovedText {
            get {
                return ResourceManager.GetString("SipRemovedText", resourceCulture);
            }
        }
        
        public static string SipRemovedTitle {
            get {
                return ResourceManager.GetString("SipRemovedTitle", resourceCulture);
            }
        }
        
        public static string SipRemoveText {
            get {
                return ResourceManager.GetString("SipRemoveText", resourceCulture);
            }
        }
        
        public static string SipRemoveTitle {
            get {
                return ResourceManager.GetString("SipRemoveTitle", resourceCulture);
            }
        }
        
        public static string SkipZoneTitle {
            get {
                return ResourceManager.GetString("SkipZoneTitle", resourceCulture);
            }
        }
        
        public static string SlatDecrease {
            get {
                return ResourceManager.GetString("SlatDecrease", resourceCulture);
            }
        }
        
        public static string SlatIncrease {
            get {
                return ResourceManager.GetString("SlatIncrease", resourceCulture);
            }
        }
        
        public static string SlatPositionDetailShutterTitle {
            get {
                return ResourceManager.GetString("SlatPositionDetailShutterTitle", resourceCulture);
            }
        }
        
        public static string SlatPositionDetailSlatTitle {
            get {
                return ResourceManager.GetString("SlatPositionDetailSlatTitle", resourceCulture);
            }
        }
        
        public static string SlatSliderTitle {
            get {
                return ResourceManager.GetString("SlatSliderTitle", resourceCulture);
            }
        }
        
        public static string SlatStop {
            get {
                return ResourceManager.GetString("SlatStop", resourceCulture);
            }
        }
        
        public static string SlatWithoutPositionDetailShutterTitle {
            get {
                return ResourceManager.GetString("SlatWithoutPositionDetailShutterTitle", resourceCulture);
            }
        }
        
        public static string SlatWithoutPositionDetailSlatTitle {
            get {
                return ResourceManager.GetString("SlatWithoutPositionDetailSlatTitle", resourceCulture);
            }
        }
        
        public static string SleepText {
            get {
                return ResourceManager.GetString("SleepText", resourceCulture);
            }
        }
        
        public static string SleepTimerPageSubitle {
            get {
                return ResourceManager.GetString("SleepTimerPageSubitle", resourceCulture);
            }
        }
        
        public static string SleepTimerPageTitle {
            get {
                return ResourceManager.GetString("SleepTimerPageTitle", resourceCulture);
            }
        }
        
        public static string SmartDeviceAlexaIntegrationDescription {
            get {
                return ResourceManager.GetString("SmartDeviceAlexaIntegrationDescription", resourceCulture);
            }
        }
        
        public static string SmartDeviceBluetoothAssociationDescription {
            get {
                return ResourceManager.GetString("SmartDeviceBluetoothAssociationDescription", resourceCulture);
            }
        }
        
        public static string SmartDeviceConfigurationDescription {
            get {
                return ResourceManager.GetString("SmartDeviceConfigurationDescription", resourceCulture);
            }
        }
        
        public static string SmartDeviceSetupPageMainText {
            get {
                return ResourceManager.GetString("SmartDeviceSetupPageMainText", resourceCulture);
            }
        }
        
        public static string SmartDeviceSetupPageTopText {
            get {
                return ResourceManager.GetString("SmartDeviceSetupPageTopText", resourceCulture);
            }
        }
        
        public static string SmartDeviceWifiConfigurationDescription {
            get {
                return ResourceManager.GetString("SmartDeviceWifiConfigurationDescription", resourceCulture);
            }
        }
        
        public static string SmartSystemTimeZone {
            get {
                return ResourceManager.GetString("SmartSystemTimeZone", resourceCulture);
            }
        }
        
        public static string SmartThermostatIoT {
            get {
                return ResourceManager.GetString("SmartThermostatIoT", resourceCulture);
            }
        }
    }
}
