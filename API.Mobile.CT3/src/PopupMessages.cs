namespace API.Mobile.CT3
{
    /// <summary>
    /// The popup codes the controller sends with a PopupMessageEvent. They are the controller's
    /// CT3 message codes (Model.Messages.MessageType, from 0x00010000).
    /// </summary>
    public static class PopupMessages
    {
        public const uint AdjustBackupSettings = 0x00010000;
        public const uint ComputerNumberInUse = 0x00010001;
        public const uint FailedToRemoveSensor = 0x00010002;
        public const uint AreYouSureYouWantToExit = 0x00010003;
        public const uint ChangeLanguageToEnglish = 0x00010004;
        public const uint FeederWindowCurveAdjusted = 0x00010005;
        public const uint SettingsFailToStoreInSetupKey = 0x00010006;
        public const uint SetupKeyStoreFailed = 0x00010007;
        public const uint ScaleCalibrationSuccessful = 0x00010008;
        public const uint ScaleCalibrationFailed = 0x00010009;
        public const uint HistoryReset = 0x0001000A;
        public const uint ManagementReset = 0x0001000B;
        public const uint ValidateRelays = 0x0001000C;
        public const uint ValidateRelaysDone = 0x0001000D;
    }
}
