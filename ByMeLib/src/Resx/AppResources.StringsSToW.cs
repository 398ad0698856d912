namespace ByMeLib.Resx {
    public partial class AppResources {
        
        public static string SoftwareVersion {
            get {
                return ResourceManager.GetString("SoftwareVersion", resourceCulture);
            }
        }
        
        public static string SomeDeviceBatteryLow {
            get {
                return ResourceManager.GetString("SomeDeviceBatteryLow", resourceCulture);
            }
        }
        public static string Staccati {
            get {
                return ResourceManager.GetString("Staccati", resourceCulture);
            }
        }
        public static string Staccato {
            get {
                return ResourceManager.GetString("Staccato", resourceCulture);
            }
        }
        public static string StandardUser {
            get {
                return ResourceManager.GetString("StandardUser", resourceCulture);
            }
        }
        public static string StandbyBrightness {
            get {
                return ResourceManager.GetString("StandbyBrightness", resourceCulture);
            }
        }
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        public static string StartInterval {
            get {
                return ResourceManager.GetString("StartInterval", resourceCulture);
            }
        }
        public static string StartSmartDeviceConfiguration {
            get {
                return ResourceManager.GetString("StartSmartDeviceConfiguration", resourceCulture);
            }
        }
        public static string StartVocalAssistantConfiguration {
            get {
                return ResourceManager.GetString("StartVocalAssistantConfiguration", resourceCulture);
            }
        }
        public static string StopLabel {
            get {
                return ResourceManager.GetString("StopLabel", resourceCulture);
            }
        }
        
        public static string Subambient {
            get {
                return ResourceManager.GetString("Subambient", resourceCulture);
            }
        }
        public static string SubTitle_SetNotificationFilter {
            get {
                return ResourceManager.GetString("SubTitle_SetNotificationFilter", resourceCulture);
            }
        }
        public static string SubtitleTextSDCards {
            get {
                return ResourceManager.GetString("SubtitleTextSDCards", resourceCulture);
            }
        }
        public static string SuccessExportHistoricalDataText {
            get {
                return ResourceManager.GetString("SuccessExportHistoricalDataText", resourceCulture);
            }
        }
        public static string SuccessExportHistoricalDataTitle {
            get {
                return ResourceManager.GetString("SuccessExportHistoricalDataTitle", resourceCulture);
            }
        }
        public static string Suggestion {
            get {
                return ResourceManager.GetString("Suggestion", resourceCulture);
            }
        }
        public static string SuggestionVoiceMailRec {
            get {
                return ResourceManager.GetString("SuggestionVoiceMailRec", resourceCulture);
            }
        }
        public static string Summer {
            get {
                return ResourceManager.GetString("Summer", resourceCulture);
            }
        }
        public static string SummerSeasonCalibration {
            get {
                return ResourceManager.GetString("SummerSeasonCalibration", resourceCulture);
            }
        }
        public static string Sunset {
            get {
                return ResourceManager.GetString("Sunset", resourceCulture);
            }
        }
        public static string SVSAlexaSounds {
            get {
                return ResourceManager.GetString("SVSAlexaSounds", resourceCulture);
            }
        }
        public static string SVSAlexaSoundsActived {
            get {
                return ResourceManager.GetString("SVSAlexaSoundsActived", resourceCulture);
            }
        }
        public static string SVSAlexaSoundsDisactived {
            get {
                return ResourceManager.GetString("SVSAlexaSoundsDisactived", resourceCulture);
            }
        }
        public static string SVSBackLightColor {
            get {
                return ResourceManager.GetString("SVSBackLightColor", resourceCulture);
            }
        }
        public static string SVSConnectionState {
            get {
                return ResourceManager.GetString("SVSConnectionState", resourceCulture);
            }
        }
        public static string SVSFirmwareVersion {
            get {
                return ResourceManager.GetString("SVSFirmwareVersion", resourceCulture);
            }
        }
        public static string SVSMacAddress {
            get {
                return ResourceManager.GetString("SVSMacAddress", resourceCulture);
            }
        }
        public static string SVSRelayBehaviorNormal {
            get {
                return ResourceManager.GetString("SVSRelayBehaviorNormal", resourceCulture);
            }
        }
        public static string SVSRelayBehaviorTimed {
            get {
                return ResourceManager.GetString("SVSRelayBehaviorTimed", resourceCulture);
            }
        }
        public static string SVSReleName {
            get {
                return ResourceManager.GetString("SVSReleName", resourceCulture);
            }
        }
        public static string SVSReleParameters {
            get {
                return ResourceManager.GetString("SVSReleParameters", resourceCulture);
            }
        }
        public static string SVSSerialNumber {
            get {
                return ResourceManager.GetString("SVSSerialNumber", resourceCulture);
            }
        }
        public static string SVSVocalAssistantLanguage {
            get {
                return ResourceManager.GetString("SVSVocalAssistantLanguage", resourceCulture);
            }
        }
        public static string SVSVocalAssistantName {
            get {
                return ResourceManager.GetString("SVSVocalAssistantName", resourceCulture);
            }
        }
        public static string SystemNotificationPageTitle {
            get {
                return ResourceManager.GetString("SystemNotificationPageTitle", resourceCulture);
            }
        }
        public static string TamperConnector {
            get {
                return ResourceManager.GetString("TamperConnector", resourceCulture);
            }
        }
        public static string TamperControlUnit {
            get {
                return ResourceManager.GetString("TamperControlUnit", resourceCulture);
            }
        }
        public static string TamperExpansion {
            get {
                return ResourceManager.GetString("TamperExpansion", resourceCulture);
            }
        }
        public static string TamperKeyboard {
            get {
                return ResourceManager.GetString("TamperKeyboard", resourceCulture);
            }
        }
        public static string TechnicalMemoryAlarmNotificationRowTitle {
            get {
                return ResourceManager.GetString("TechnicalMemoryAlarmNotificationRowTitle", resourceCulture);
            }
        }
        public static string TellMeWhatToDo {
            get {
                return ResourceManager.GetString("TellMeWhatToDo", resourceCulture);
            }
        }
        public static string TempAutoModalityPageSubtitle {
            get {
                return ResourceManager.GetString("TempAutoModalityPageSubtitle", resourceCulture);
            }
        }
        public static string TempAutoModalityPageTitle {
            get {
                return ResourceManager.GetString("TempAutoModalityPageTitle", resourceCulture);
            }
        }
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        public static string TemperatureCelsiusUnitMeasure {
            get {
                return ResourceManager.GetString("TemperatureCelsiusUnitMeasure", resourceCulture);
            }
        }
        public static string TemperatureConfigurationTitle {
            get {
                return ResourceManager.GetString("TemperatureConfigurationTitle", resourceCulture);
            }
        }
        public static string TemperatureEntryText {
            get {
                return ResourceManager.GetString("TemperatureEntryText", resourceCulture);
            }
        }
        public static string TemperatureFahrenheitUniteMeasure {
            get {
                return ResourceManager.GetString("TemperatureFahrenheitUniteMeasure", resourceCulture);
            }
        }
        public static string TemperatureSettingDescription {
            get {
                return ResourceManager.GetString("TemperatureSettingDescription", resourceCulture);
            }
        }
        public static string TemperatureSettingTitle {
            get {
                return ResourceManager.GetString("TemperatureSettingTitle", resourceCulture);
            }
        }
        public static string TempExclusionA {
            get {
                return ResourceManager.GetString("TempExclusionA", resourceCulture);
            }
        }
        public static string TempExclusionB {
            get {
                return ResourceManager.GetString("TempExclusionB", resourceCulture);
            }
        }
        public static string Tension {
            get {
                return ResourceManager.GetString("Tension", resourceCulture);
            }
        }
        public static string TermineteConversationDescription {
            get {
                return ResourceManager.GetString("TermineteConversationDescription", resourceCulture);
            }
        }
        public static string TermineteConversationString {
            get {
                return ResourceManager.GetString("TermineteConversationString", resourceCulture);
            }
        }
        public static string ThePlant {
            get {
                return ResourceManager.GetString("ThePlant", resourceCulture);
            }
        }
        public static string ThermalEnergyPartialCounter {
            get {
                return ResourceManager.GetString("ThermalEnergyPartialCounter", resourceCulture);
            }
        }
        public static string ThermostatAnimationsDisabled {
            get {
                return ResourceManager.GetString("ThermostatAnimationsDisabled", resourceCulture);
            }
        }
        public static string ThermostatAnimationsEnabled {
            get {
                return ResourceManager.GetString("ThermostatAnimationsEnabled", resourceCulture);
            }
        }
        public static string ThermostatAssignName {
            get {
                return ResourceManager.GetString("ThermostatAssignName", resourceCulture);
            }
        }
        public static string ThermostatBluetoothAssociationDescription {
            get {
                return ResourceManager.GetString("ThermostatBluetoothAssociationDescription", resourceCulture);
            }
        }
        public static string ThermostatBluetoothStep1TopMessage {
            get {
                return ResourceManager.GetString("ThermostatBluetoothStep1TopMessage", resourceCulture);
            }
        }
        public static string ThermostatClimaParamsTitle {
            get {
                return ResourceManager.GetString("ThermostatClimaParamsTitle", resourceCulture);
            }
        }
        public static string ThermostatConfigurationDescription {
            get {
                return ResourceManager.GetString("ThermostatConfigurationDescription", resourceCulture);
            }
        }
        public static string ThermostatDeviceName {
            get {
                return ResourceManager.GetString("ThermostatDeviceName", resourceCulture);
            }
        }
        public static string ThermostatDisabled {
            get {
                return ResourceManager.GetString("ThermostatDisabled", resourceCulture);
            }
        }
        public static string ThermostatDisplay {
            get {
                return ResourceManager.GetString("ThermostatDisplay", resourceCulture);
            }
        }
        public static string ThermostatDisplayDescription {
            get {
                return ResourceManager.GetString("ThermostatDisplayDescription", resourceCulture);
            }
        }
        public static string ThermostatEnabled {
            get {
                return ResourceManager.GetString("ThermostatEnabled", resourceCulture);
            }
        }
        public static string ThermostatIMEI {
            get {
                return ResourceManager.GetString("ThermostatIMEI", resourceCulture);
            }
        }
        public static string ThermostatName {
            get {
                return ResourceManager.GetString("ThermostatName", resourceCulture);
            }
        }
        public static string ThermostatNameEditDescription {
            get {
                return ResourceManager.GetString("ThermostatNameEditDescription", resourceCulture);
            }
        }
        public static string ThermostatParamsFooter {
            get {
                return ResourceManager.GetString("ThermostatParamsFooter", resourceCulture);
            }
        }
        public static string ThermostatReleAssignName {
            get {
                return ResourceManager.GetString("ThermostatReleAssignName", resourceCulture);
            }
        }
        public static string ThermostatReleName {
            get {
                return ResourceManager.GetString("ThermostatReleName", resourceCulture);
            }
        }
        public static string ThermostatSecurityPin {
            get {
                return ResourceManager.GetString("ThermostatSecurityPin", resourceCulture);
            }
        }
        public static string ThermostatSetupPageMainText {
            get {
                return ResourceManager.GetString("ThermostatSetupPageMainText", resourceCulture);
            }
        }
        public static string ThermostatWifiConfigurationDescription {
            get {
                return ResourceManager.GetString("ThermostatWifiConfigurationDescription", resourceCulture);
            }
        }
        public static string ThermostatWifiOffNight {
            get {
                return ResourceManager.GetString("ThermostatWifiOffNight", resourceCulture);
            }
        }
        public static string ThirdPartyUser {
            get {
                return ResourceManager.GetString("ThirdPartyUser", resourceCulture);
            }
        }
        public static string ThirdPartyUsers {
            get {
                return ResourceManager.GetString("ThirdPartyUsers", resourceCulture);
            }
        }
        public static string ThirdPhaseReplicateProgramming {
            get {
                return ResourceManager.GetString("ThirdPhaseReplicateProgramming", resourceCulture);
            }
        }
        public static string ThirdPhaseReplicateProgrammingSuggestion {
            get {
                return ResourceManager.GetString("ThirdPhaseReplicateProgrammingSuggestion", resourceCulture);
            }
        }
        public static string ThirdPhaseScenery_1 {
            get {
                return ResourceManager.GetString("ThirdPhaseScenery_1", resourceCulture);
            }
        }
        public static string ThirdPhaseScenery_2 {
            get {
                return ResourceManager.GetString("ThirdPhaseScenery_2", resourceCulture);
            }
        }
        public static string ThirdPhaseSuggestion {
            get {
                return ResourceManager.GetString("ThirdPhaseSuggestion", resourceCulture);
            }
        }
        public static string ThisAmbient {
            get {
                return ResourceManager.GetString("ThisAmbient", resourceCulture);
            }
        }
        public static string TimedManualDurationTitle {
            get {
                return ResourceManager.GetString("TimedManualDurationTitle", resourceCulture);
            }
        }
        public static string TimedManualTitle {
            get {
                return ResourceManager.GetString("TimedManualTitle", resourceCulture);
            }
        }
        public static string TimeOff {
            get {
                return ResourceManager.GetString("TimeOff", resourceCulture);
            }
        }
        public static string TimeOn {
            get {
                return ResourceManager.GetString("TimeOn", resourceCulture);
            }
        }
        public static string TimeOutErr {
            get {
                return ResourceManager.GetString("TimeOutErr", resourceCulture);
            }
        }
        public static string TimeOutError {
            get {
                return ResourceManager.GetString("TimeOutError", resourceCulture);
            }
        }
        public static string TimeoutSettingString {
            get {
                return ResourceManager.GetString("TimeoutSettingString", resourceCulture);
            }
        }
        public static string TimerLoadingText {
            get {
                return ResourceManager.GetString("TimerLoadingText", resourceCulture);
            }
        }
        public static string TimerTitle {
            get {
                return ResourceManager.GetString("TimerTitle", resourceCulture);
            }
        }
        public static string TimesUp {
            get {
                return ResourceManager.GetString("TimesUp", resourceCulture);
            }
        }
        public static string TimeZoneNotAvailable {
            get {
                return ResourceManager.GetString("TimeZoneNotAvailable", resourceCulture);
            }
        }
        public static string TimezoneProgressDescriptionCompleted {
            get {
                return ResourceManager.GetString("TimezoneProgressDescriptionCompleted", resourceCulture);
            }
        }
        public static string TimezoneProgressDescriptionError {
            get {
                return ResourceManager.GetString("TimezoneProgressDescriptionError", resourceCulture);
            }
        }
        public static string TimezoneProgressDescriptionInProgress {
            get {
                return ResourceManager.GetString("TimezoneProgressDescriptionInProgress", resourceCulture);
            }
        }
        public static string TimeZoneSelectionTitle {
            get {
                return ResourceManager.GetString("TimeZoneSelectionTitle", resourceCulture);
            }
        }
        public static string TimeZoneSettingDescription {
            get {
                return ResourceManager.GetString("TimeZoneSettingDescription", resourceCulture);
            }
        }
        public static string TimeZoneSettingTitle {
            get {
                return ResourceManager.GetString("TimeZoneSettingTitle", resourceCulture);
            }
        }
        public static string TitleSetAlertSensorValue {
            get {
                return ResourceManager.GetString("TitleSetAlertSensorValue", resourceCulture);
            }
        }
        public static string TitleTemporaryExclu_1 {
            get {
                return ResourceManager.GetString("TitleTemporaryExclu_1", resourceCulture);
            }
        }
        public static string TitleTemporaryExclu_2 {
            get {
                return ResourceManager.GetString("TitleTemporaryExclu_2", resourceCulture);
            }
        }
        public static string TitleTextSDCards {
            get {
                return ResourceManager.GetString("TitleTextSDCards", resourceCulture);
            }
        }
        public static string TitleTextSDModify {
            get {
                return ResourceManager.GetString("TitleTextSDModify", resourceCulture);
            }
        }
        public static string TitltePoupUpConfermation {
            get {
                return ResourceManager.GetString("TitltePoupUpConfermation", resourceCulture);
            }
        }
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        public static string TotalProduction {
            get {
                return ResourceManager.GetString("TotalProduction", resourceCulture);
            }
        }
        public static string TrackText {
            get {
                return ResourceManager.GetString("TrackText", resourceCulture);
            }
        }
        public static string TransferredUserTitleAdmin {
            get {
                return ResourceManager.GetString("TransferredUserTitleAdmin", resourceCulture);
            }
        }
        public static string TransferredUserTitleAdminSubtitle {
            get {
                return ResourceManager.GetString("TransferredUserTitleAdminSubtitle", resourceCulture);
            }
        }
        public static string TransferredUserTitleInstaller {
            get {
                return ResourceManager.GetString("TransferredUserTitleInstaller", resourceCulture);
            }
        }
        public static string TransferredUserTitleInstallerSubtitle {
            get {
                return ResourceManager.GetString("TransferredUserTitleInstallerSubtitle", resourceCulture);
            }
        }
        public static string TransferUserAdminSubtitle {
            get {
                return ResourceManager.GetString("TransferUserAdminSubtitle", resourceCulture);
            }
        }
        public static string TransferUserInstallerSubtitle {
            get {
                return ResourceManager.GetString("TransferUserInstallerSubtitle", resourceCulture);
            }
        }
        public static string TransferUserTitle {
            get {
                return ResourceManager.GetString("TransferUserTitle", resourceCulture);
            }
        }
        public static string UnableToConnectMessage {
            get {
                return ResourceManager.GetString("UnableToConnectMessage", resourceCulture);
            }
        }
        public static string UndefinedError {
            get {
                return ResourceManager.GetString("UndefinedError", resourceCulture);
            }
        }
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        public static string UnmountSdDescription {
            get {
                return ResourceManager.GetString("UnmountSdDescription", resourceCulture);
            }
        }
        public static string UnmountSdTitle {
            get {
                return ResourceManager.GetString("UnmountSdTitle", resourceCulture);
            }
        }
        public static string UpdateGwxPopupText {
            get {
                return ResourceManager.GetString("UpdateGwxPopupText", resourceCulture);
            }
        }
        public static string UpdateGwxPopupTitle {
            get {
                return ResourceManager.GetString("UpdateGwxPopupTitle", resourceCulture);
            }
        }
        public static string UpdateLogs {
            get {
                return ResourceManager.GetString("UpdateLogs", resourceCulture);
            }
        }
        public static string UrlPrivacyPolicy {
            get {
                return ResourceManager.GetString("UrlPrivacyPolicy", resourceCulture);
            }
        }
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        public static string UserAssociated {
            get {
                return ResourceManager.GetString("UserAssociated", resourceCulture);
            }
        }
        public static string UserAssociatedSubtitleError {
            get {
                return ResourceManager.GetString("UserAssociatedSubtitleError", resourceCulture);
            }
        }
        public static string UserAssociatedSubtitleSuccess {
            get {
                return ResourceManager.GetString("UserAssociatedSubtitleSuccess", resourceCulture);
            }
        }
        public static string UserAssociation {
            get {
                return ResourceManager.GetString("UserAssociation", resourceCulture);
            }
        }
        public static string UserAssociationSubtitle {
            get {
                return ResourceManager.GetString("UserAssociationSubtitle", resourceCulture);
            }
        }
        public static string UserBlegInvitationDescription {
            get {
                return ResourceManager.GetString("UserBlegInvitationDescription", resourceCulture);
            }
        }
        public static string UserBlegInvitationText {
            get {
                return ResourceManager.GetString("UserBlegInvitationText", resourceCulture);
            }
        }
        public static string UserCreationDateText {
            get {
                return ResourceManager.GetString("UserCreationDateText", resourceCulture);
            }
        }
        public static string UseRDSDataText {
            get {
                return ResourceManager.GetString("UseRDSDataText", resourceCulture);
            }
        }
        public static string UserInfoAg {
            get {
                return ResourceManager.GetString("UserInfoAg", resourceCulture);
            }
        }
        public static string UserInfoPageTitle {
            get {
                return ResourceManager.GetString("UserInfoPageTitle", resourceCulture);
            }
        }
        public static string UserInfoSeldatix {
            get {
                return ResourceManager.GetString("UserInfoSeldatix", resourceCulture);
            }
        }
        public static string UserInfoSubTitle1 {
            get {
                return ResourceManager.GetString("UserInfoSubTitle1", resourceCulture);
            }
        }
        public static string UserInfoSubTitle2 {
            get {
                return ResourceManager.GetString("UserInfoSubTitle2", resourceCulture);
            }
        }
        public static string UserInfoThermostat {
            get {
                return ResourceManager.GetString("UserInfoThermostat", resourceCulture);
            }
        }
        public static string UserInfoUnknown {
            get {
                return ResourceManager.GetString("UserInfoUnknown", resourceCulture);
            }
        }
        public static string UserInfoVg {
            get {
                return ResourceManager.GetString("UserInfoVg", resourceCulture);
            }
        }
        public static string UserInfoVocalAssistant {
            get {
                return ResourceManager.GetString("UserInfoVocalAssistant", resourceCulture);
            }
        }
        public static string UserModificationDateText {
            get {
                return ResourceManager.GetString("UserModificationDateText", resourceCulture);
            }
        }
        public static string UsernameAdmin {
            get {
                return ResourceManager.GetString("UsernameAdmin", resourceCulture);
            }
        }
        public static string UsernameBaseUser {
            get {
                return ResourceManager.GetString("UsernameBaseUser", resourceCulture);
            }
        }
        public static string UsernameInstaller {
            get {
                return ResourceManager.GetString("UsernameInstaller", resourceCulture);
            }
        }
        public static string UsernameStandard {
            get {
                return ResourceManager.GetString("UsernameStandard", resourceCulture);
            }
        }
        public static string UsernameTitle {
            get {
                return ResourceManager.GetString("UsernameTitle", resourceCulture);
            }
        }
        public static string UserOptionDescription {
            get {
                return ResourceManager.GetString("UserOptionDescription", resourceCulture);
            }
        }
        public static string UsersAndPermissionsTitle {
            get {
                return ResourceManager.GetString("UsersAndPermissionsTitle", resourceCulture);
            }
        }
        public static string UsersHandling {
            get {
                return ResourceManager.GetString("UsersHandling", resourceCulture);
            }
        }
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        public static string ValueShowed {
            get {
                return ResourceManager.GetString("ValueShowed", resourceCulture);
            }
        }
        public static string ValueShowedDelta {
            get {
                return ResourceManager.GetString("ValueShowedDelta", resourceCulture);
            }
        }
        public static string ValueShowedDeltaDescription {
            get {
                return ResourceManager.GetString("ValueShowedDeltaDescription", resourceCulture);
            }
        }
        public static string ValueShowedTA {
            get {
                return ResourceManager.GetString("ValueShowedTA", resourceCulture);
            }
        }
        public static string ValueShowedTADescription {
            get {
                return ResourceManager.GetString("ValueShowedTADescription", resourceCulture);
            }
        }
        public static string ValueShowedTS {
            get {
                return ResourceManager.GetString("ValueShowedTS", resourceCulture);
            }
        }
        public static string ValueShowedTSDescription {
            get {
                return ResourceManager.GetString("ValueShowedTSDescription", resourceCulture);
            }
        }
        public static string VariousKey {
            get {
                return ResourceManager.GetString("VariousKey", resourceCulture);
            }
        }
        public static string vCloudCellDescription {
            get {
                return ResourceManager.GetString("vCloudCellDescription", resourceCulture);
            }
        }
        public static string VCloudCellTitle {
            get {
                return ResourceManager.GetString("VCloudCellTitle", resourceCulture);
            }
        }
        public static string VerificationCompletedTitle {
            get {
                return ResourceManager.GetString("VerificationCompletedTitle", resourceCulture);
            }
        }
        public static string Verify {
            get {
                return ResourceManager.GetString("Verify", resourceCulture);
            }
        }
        public static string VideoCallNotificationDescription {
            get {
                return ResourceManager.GetString("VideoCallNotificationDescription", resourceCulture);
            }
        }
        public static string VideoCameraAssociationSuggestion {
            get {
                return ResourceManager.GetString("VideoCameraAssociationSuggestion", resourceCulture);
            }
        }
        public static string VideoCameraAssociationTitle {
            get {
                return ResourceManager.GetString("VideoCameraAssociationTitle", resourceCulture);
            }
        }
        public static string Videocitofonia {
            get {
                return ResourceManager.GetString("Videocitofonia", resourceCulture);
            }
        }
        public static string VideoEntryAssociationSubtitle {
            get {
                return ResourceManager.GetString("VideoEntryAssociationSubtitle", resourceCulture);
            }
        }
        public static string VideoEntryAssociationTitle {
            get {
                return ResourceManager.GetString("VideoEntryAssociationTitle", resourceCulture);
            }
        }
        public static string VideoEntryPhoneAgregatorTitle {
            get {
                return ResourceManager.GetString("VideoEntryPhoneAgregatorTitle", resourceCulture);
            }
        }
        public static string VideoentryPhoneCommandScene_1 {
            get {
                return ResourceManager.GetString("VideoentryPhoneCommandScene_1", resourceCulture);
            }
        }
        public static string VideoentryPhoneCommandScene_2 {
            get {
                return ResourceManager.GetString("VideoentryPhoneCommandScene_2", resourceCulture);
            }
        }
        public static string VideoentryphoneLabelOptionsDescription {
            get {
                return ResourceManager.GetString("VideoentryphoneLabelOptionsDescription", resourceCulture);
            }
        }
        public static string VideoentryphoneLabelOptionsString {
            get {
                return ResourceManager.GetString("VideoentryphoneLabelOptionsString", resourceCulture);
            }
        }
        public static string VideoentryphoneModalityText {
            get {
                return ResourceManager.GetString("VideoentryphoneModalityText", resourceCulture);
            }
        }
        public static string VideoentryPhoneScenery_1 {
            get {
                return ResourceManager.GetString("VideoentryPhoneScenery_1", resourceCulture);
            }
        }
        public static string VideoentryPhoneScenery_2 {
            get {
                return ResourceManager.GetString("VideoentryPhoneScenery_2", resourceCulture);
            }
        }
        public static string VideoentryPhoneScenerySuggestion_1 {
            get {
                return ResourceManager.GetString("VideoentryPhoneScenerySuggestion_1", resourceCulture);
            }
        }
        public static string VideoentryPhoneScenerySuggestion_2 {
            get {
                return ResourceManager.GetString("VideoentryPhoneScenerySuggestion_2", resourceCulture);
            }
        }
        public static string VideoentryPhoneScenerySuggestion_3 {
            get {
                return ResourceManager.GetString("VideoentryPhoneScenerySuggestion_3", resourceCulture);
            }
        }
        public static string VideoGatewayAssociationCompleted {
            get {
                return ResourceManager.GetString("VideoGatewayAssociationCompleted", resourceCulture);
            }
        }
        public static string VideoGatewayAssociationSubtitleError {
            get {
                return ResourceManager.GetString("VideoGatewayAssociationSubtitleError", resourceCulture);
            }
        }
        public static string VideoGatewayAssociationTitle {
            get {
                return ResourceManager.GetString("VideoGatewayAssociationTitle", resourceCulture);
            }
        }
        public static string VideoGatewayAssociationTitleError {
            get {
                return ResourceManager.GetString("VideoGatewayAssociationTitleError", resourceCulture);
            }
        }
        public static string Videomessaggio {
            get {
                return ResourceManager.GetString("Videomessaggio", resourceCulture);
            }
        }
        public static string MelvetoDevices {
            get {
                return ResourceManager.GetString("MelvetoDevices", resourceCulture);
            }
        }
        public static string MelvetoOTALabel {
            get {
                return ResourceManager.GetString("MelvetoOTALabel", resourceCulture);
            }
        }
        public static string VocalAssistantAlexaIntegrationDescription {
            get {
                return ResourceManager.GetString("VocalAssistantAlexaIntegrationDescription", resourceCulture);
            }
        }
        public static string VocalAssistantAssignName {
            get {
                return ResourceManager.GetString("VocalAssistantAssignName", resourceCulture);
            }
        }
        public static string VocalAssistantAssignReleName {
            get {
                return ResourceManager.GetString("VocalAssistantAssignReleName", resourceCulture);
            }
        }
        public static string VocalAssistantBluetoothAssociationDescription {
            get {
                return ResourceManager.GetString("VocalAssistantBluetoothAssociationDescription", resourceCulture);
            }
        }
        public static string VocalAssistantChooseLanguageText {
            get {
                return ResourceManager.GetString("VocalAssistantChooseLanguageText", resourceCulture);
            }
        }
        public static string VocalAssistantChooseLanguageTitle {
            get {
                return ResourceManager.GetString("VocalAssistantChooseLanguageTitle", resourceCulture);
            }
        }
        public static string VocalAssistantConfigurationCompletedMessage {
            get {
                return ResourceManager.GetString("VocalAssistantConfigurationCompletedMessage", resourceCulture);
            }
        }
        public static string VocalAssistantConfigurationDescription {
            get {
                return ResourceManager.GetString("VocalAssistantConfigurationDescription", resourceCulture);
            }
        }
        public static string VocalAssistantConfigurationInProgressText {
            get {
                return ResourceManager.GetString("VocalAssistantConfigurationInProgressText", resourceCulture);
            }
        }
        public static string VocalAssistantInfoDeleteButton {
            get {
                return ResourceManager.GetString("VocalAssistantInfoDeleteButton", resourceCulture);
            }
        }
        public static string VocalAssistantInfoDescription {
            get {
                return ResourceManager.GetString("VocalAssistantInfoDescription", resourceCulture);
            }
        }
        public static string VocalAssistantIoT {
            get {
                return ResourceManager.GetString("VocalAssistantIoT", resourceCulture);
            }
        }
        public static string VocalAssistantName {
            get {
                return ResourceManager.GetString("VocalAssistantName", resourceCulture);
            }
        }
        public static string VocalAssistantSetupPageMainText {
            get {
                return ResourceManager.GetString("VocalAssistantSetupPageMainText", resourceCulture);
            }
        }
        public static string VocalAssistantSetupPageTopText {
            get {
                return ResourceManager.GetString("VocalAssistantSetupPageTopText", resourceCulture);
            }
        }
        public static string VocalAssistantWifiConfigurationDescription {
            get {
                return ResourceManager.GetString("VocalAssistantWifiConfigurationDescription", resourceCulture);
            }
        }
        public static string VoiceMailReset {
            get {
                return ResourceManager.GetString("VoiceMailReset", resourceCulture);
            }
        }
        public static string VoiceMailResetPopupSubtitle {
            get {
                return ResourceManager.GetString("VoiceMailResetPopupSubtitle", resourceCulture);
            }
        }
        public static string VoiceMailResetPopupTitle {
            get {
                return ResourceManager.GetString("VoiceMailResetPopupTitle", resourceCulture);
            }
        }
        public static string VoiceMailString {
            get {
                return ResourceManager.GetString("VoiceMailString", resourceCulture);
            }
        }
        public static string VoiceMailSuggestion {
            get {
                return ResourceManager.GetString("VoiceMailSuggestion", resourceCulture);
            }
        }
        public static string VolumeFlow {
            get {
                return ResourceManager.GetString("VolumeFlow", resourceCulture);
            }
        }
        public static string WaitForCompletion {
            get {
                return ResourceManager.GetString("WaitForCompletion", resourceCulture);
            }
        }
        public static string WaitingOperation {
            get {
                return ResourceManager.GetString("WaitingOperation", resourceCulture);
            }
        }
        public static string WaitingPlantAdding {
            get {
                return ResourceManager.GetString("WaitingPlantAdding", resourceCulture);
            }
        }
    }
}
