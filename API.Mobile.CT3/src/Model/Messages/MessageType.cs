/*
 * Message codes backed by uint, each with an explicit value, so reordering members changes no
 * number. General messages sit at 0x00000000–0x00000003 and the rest start at 0x00010000. The
 * enum's default value of zero is UnknownMessage.
 */
namespace API.Mobile.CT3.Model.Messages
{
    public enum MessageType : uint
    {
        UnknownMessage = 0x00000000,
        UpdateAvailable = 0x00000001,
        MemoryIssuesDetected = 0x00000002,
        FailedToConnectToHouses = 0x00000003,
        // CT3 messages starting from 0x00010000
        AdjustBackupSettings = 0x00010000,
        ComputerNumberInUser = 0x00010001,
        NotAbleToRemoveSensor = 0x00010002,
        AreYouSure = 0x00010003,
        ChangeLanguage = 0x00010004,
        FeedWindowCurve = 0x00010005,
        SettingsStoredInSetupKey = 0x00010006,
        SetupKeyStoreFailed = 0x00010007,
        ScaleCalibrationSuccessful = 0x00010008,
        ScaleCalibrationFailed = 0x00010009,
        HistoryReset = 0x0001000A,
        ManagementReset = 0x0001000B,
        ValidateRelays = 0x0001000C,
        ValidateRelaysDone = 0x0001000D
    }
}
