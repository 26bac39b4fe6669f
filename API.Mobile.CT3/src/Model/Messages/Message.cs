/*
 * Describes one system message: a UTC timestamp, a type, a number and an originator. It turns the
 * time and the type into display text. The time is shown in the device's local zone, and the type
 * maps to a fixed sentence, mostly taken from the localized AppResources.
 */
using API.Mobile.CT3.Resx;
using System;

namespace API.Mobile.CT3.Model.Messages
{
    public class Message
    {
        /// <summary>
        /// The time this Message was set (UTC)
        /// </summary>
        public DateTime TimeOfMessage { get; set; }
        /// <summary>
        /// The type of Message this is
        /// </summary>
        public MessageType MessageType { get; set; }
        /// <summary>
        /// An additional number supplied by the Message Type
        /// </summary>
        public uint MessageNumber { get; set; }
        /// <summary>
        /// The originator of the Message
        /// </summary>
        public string Originator { get; set; }

        /// <summary>
        /// The Message Time of the message, shown to the local time zone
        /// </summary>
        public string TimeOfMessageLocal
        {
            get
            {
                // ToLocalTime treats a Utc or Unspecified value as UTC and converts it to the
                // device zone; a value already marked Local stays unchanged.
                DateTime timeOfMessageLocal = TimeOfMessage.ToLocalTime();

                // Gives the abbreviated weekday, two-digit day, abbreviated month and four-digit
                // year, then the short time. Names and the time pattern follow the current
                // culture.
                return $"{timeOfMessageLocal.ToString("ddd, dd MMM yyyy")} {timeOfMessageLocal.ToShortTimeString()}";
            }
        }

        /// <summary>
        /// Depending on the type of Message, display certainly message text
        /// </summary>
        public string MessageTypeText
        {
            get
            {
                // Each listed type returns its own text. UnknownMessage and any value not listed
                // both fall to the default and get the unknown-message resource.
                switch (MessageType)
                {
                    case MessageType.UnknownMessage:
                    default:
                        return AppResources.SystemPopup_UnknownMessage;
                    case MessageType.UpdateAvailable:
                        // This case and the next two return English literals rather than
                        // AppResources entries, so they are not localized.
                        return "New upate is available for this mobile server.";
                    case MessageType.MemoryIssuesDetected:
                        return "Your mobile server needs rebooted.";
                    case MessageType.FailedToConnectToHouses:
                        return "Your mobile server is not connected to some houses.";
                    case MessageType.AdjustBackupSettings:
                        return AppResources.SystemPopup_AdjustBackupSettings;
                    case MessageType.ComputerNumberInUser:
                        return AppResources.SystemPopup_ComputerNumberInUse;
                    case MessageType.NotAbleToRemoveSensor:
                        return AppResources.SystemPopup_AreYouSure;
                    case MessageType.AreYouSure:
                        return AppResources.SystemPopup_AreYouSure;
                    case MessageType.ChangeLanguage:
                        return AppResources.SystemPopup_ChangeLanguage;
                    case MessageType.FeedWindowCurve:
                        return AppResources.SystemPopup_FeederWindowCurve;
                    case MessageType.SettingsStoredInSetupKey:
                        return AppResources.SystemPopup_SettingsStoredInSetupKey;
                    case MessageType.SetupKeyStoreFailed:
                        return AppResources.SystemPopup_SetupKeyStoreFailed;
                    case MessageType.ScaleCalibrationSuccessful:
                        return AppResources.SystemPopup_ScaleCalibrationSuccesfull;
                    case MessageType.ScaleCalibrationFailed:
                        return AppResources.SystemPopup_ScaleCalibrationFailure;
                    case MessageType.HistoryReset:
                        return AppResources.SystemPopup_HistoryReset;
                    case MessageType.ManagementReset:
                        return AppResources.SystemPopup_ManagementReset;
                    case MessageType.ValidateRelays:
                        return AppResources.SystemPopup_ValidateRelays;
                    case MessageType.ValidateRelaysDone:
                        return AppResources.SystemPopup_ValidateRelaysDone;
                }
            }
        }



    }
}
