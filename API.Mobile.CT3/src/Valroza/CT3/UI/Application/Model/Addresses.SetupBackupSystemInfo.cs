/*
 * Groups data element addresses into nested static classes, one per group of settings. Each group
 * builds a Root from an array of a group id and 0, then builds each member from that Root, its own
 * id and 0. The members are plain static fields, shared by every caller in the assembly.
 */
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    static partial class Addresses
    {
        #region Backup DataElement Addresses

        /// <summary>
        /// Static field initializers run in textual order. Root must stay above the fields that use
        /// it, or they would be built from a null Root.
        /// </summary>
        internal static class SetupKey
        {
            /// <summary>
            /// Root is private and readonly, so only this group sees it and it cannot be
            /// reassigned.
            /// </summary>
            static readonly IDataElementAddress Root = new DataElementAddress(new ushort[] { 418, 0 });

            /// <summary>
            /// The members are not readonly. Assigning one replaces it for every later reader in
            /// the assembly.
            /// </summary>
            internal static IDataElementAddress SetupKeyAvailable = new DataElementAddress(Root, 419, 0);
            /// <summary>
            /// Id 86 lies outside the 419 to 423 run of its siblings. The id is passed straight
            /// into the address, so renumbering it changes which element the field names.
            /// </summary>
            internal static IDataElementAddress SetupKeyInfo = new DataElementAddress(Root, 86, 0);
            internal static IDataElementAddress SetupKeyCopyFrom = new DataElementAddress(Root, 421, 0);
            internal static IDataElementAddress SetupKeyCopyTo = new DataElementAddress(Root, 422, 0);
            internal static IDataElementAddress SetupKeyRestoreAllowed = new DataElementAddress(Root, 423, 0);

        }

        /// <summary>
        /// Follows the same pattern as SetupKey, with its own private readonly Root.
        /// </summary>
        internal static class Backup
        {
            /// <summary>
            /// The root id 567 falls between the member ids 566 and 568. Root and member ids are
            /// independent numbers and need not be ordered.
            /// </summary>
            static readonly IDataElementAddress Root = new DataElementAddress(new ushort[] { 567, 0 });

            internal static IDataElementAddress BackupAllowed = new DataElementAddress(Root, 566, 0);
            internal static IDataElementAddress BackupCopyFrom = new DataElementAddress(Root, 568, 0);
            internal static IDataElementAddress BackupCopyTo = new DataElementAddress(Root, 569, 0);
        }

        /// <summary>
        /// Root here is private but not readonly, unlike in SetupKey and Backup, so code inside
        /// this class could rebind it. Members already initialized were built from the first Root.
        /// </summary>
        internal static class StaticIP
        {
            static IDataElementAddress Root = new DataElementAddress(new ushort[] { 278, 0 });

            internal static IDataElementAddress IPAddress = new DataElementAddress(Root, 279, 0);
            internal static IDataElementAddress SubnetMask = new DataElementAddress(Root, 280, 0);
            internal static IDataElementAddress Gateway = new DataElementAddress(Root, 281, 0);
            /// <summary>
            /// SetIP uses id 402, apart from the consecutive 279 to 281 of the other three members.
            /// </summary>
            internal static IDataElementAddress SetIP = new DataElementAddress(Root, 402, 0);
        }

        /// <summary>
        /// The member ids are small and not in declaration order. Each is written out explicitly,
        /// so reordering the fields does not change any address.
        /// </summary>
        internal static class SystemInfo
        {
            static IDataElementAddress Root = new DataElementAddress(new ushort[] { 260, 0 });

            internal static IDataElementAddress SystemDate = new DataElementAddress(Root, 16, 0);
            internal static IDataElementAddress SystemTime = new DataElementAddress(Root, 17, 0);
            internal static IDataElementAddress ComputerNumber = new DataElementAddress(Root, 7, 0);
            internal static IDataElementAddress ComputerName = new DataElementAddress(Root, 6, 0);
            internal static IDataElementAddress CollectName = new DataElementAddress(Root, 5, 0);
            internal static IDataElementAddress SerialNumber = new DataElementAddress(Root, 15, 0);
            internal static IDataElementAddress ProgramVersion = new DataElementAddress(Root, 13, 0);
            /// <summary>
            /// From here the ids jump into the 400s. Each id is a literal passed to the
            /// constructor, not derived from its neighbours.
            /// </summary>
            internal static IDataElementAddress ApplRevisionNr = new DataElementAddress(Root, 477, 0);
            internal static IDataElementAddress ProgramDevice = new DataElementAddress(Root, 424, 0);
            internal static IDataElementAddress ProgramType = new DataElementAddress(Root, 425, 0);
            internal static IDataElementAddress UIVersion = new DataElementAddress(Root, 409, 0);
            internal static IDataElementAddress ImageVersion = new DataElementAddress(Root, 410, 0);
            internal static IDataElementAddress LanguageSelection = new DataElementAddress(Root, 12, 0);
            /// <summary>
            /// ClockType has id 4, the lowest in this group, even though it comes last.
            /// </summary>
            internal static IDataElementAddress ClockType = new DataElementAddress(Root, 4, 0);
            

        }

        /// <summary>
        /// The root is 490 and the eight members take the consecutive ids 491 to 498 in declaration
        /// order.
        /// </summary>
        internal static class USBGuard
        {
            static IDataElementAddress Root = new DataElementAddress(new ushort[] { 490, 0 });

            internal static IDataElementAddress PortResetCount = new DataElementAddress(Root, 491, 0);
            internal static IDataElementAddress DataTransferCount = new DataElementAddress(Root, 492, 0);
            internal static IDataElementAddress PortRemovedCount = new DataElementAddress(Root, 493, 0);
            internal static IDataElementAddress Hub_Reset_Count = new DataElementAddress(Root, 494, 0);
            internal static IDataElementAddress PowerCycleCount = new DataElementAddress(Root, 495, 0);
            internal static IDataElementAddress Do_PowerCylce = new DataElementAddress(Root, 496, 0);
            internal static IDataElementAddress SilentReset_State = new DataElementAddress(Root, 497, 0);
            internal static IDataElementAddress LastPowerCycleHour = new DataElementAddress(Root, 498, 0);
        }

        /// <summary>
        /// Root is internal here, unlike the private roots of the other groups, so other code in
        /// the assembly can read it or replace it.
        /// </summary>
        internal static class UserLevels
        {
            internal static IDataElementAddress Root = new DataElementAddress(new ushort[] { 513, 0 });

            /// <summary>
            /// The current user and the three name and password pairs take ids 514 to 520, followed
            /// by Screens at 521 and Reset at 522.
            /// </summary>
            internal static IDataElementAddress UserLevels_CurUser = new DataElementAddress(Root, 514, 0);
            internal static IDataElementAddress UserLevels_AdminName = new DataElementAddress(Root, 515, 0);
            internal static IDataElementAddress UserLevels_AdminPassword = new DataElementAddress(Root, 516, 0);
            internal static IDataElementAddress UserLevels_Cust1Name = new DataElementAddress(Root, 517, 0);
            internal static IDataElementAddress UserLevels_Cust1Password = new DataElementAddress(Root, 518, 0);
            internal static IDataElementAddress UserLevels_Cust2Name = new DataElementAddress(Root, 519, 0);
            internal static IDataElementAddress UserLevels_Cust2Password = new DataElementAddress(Root, 520, 0);
            internal static IDataElementAddress UserLevels_Screens = new DataElementAddress(Root, 521, 0);
            internal static IDataElementAddress UserLevels_Reset = new DataElementAddress(Root, 522, 0);
            /// <summary>
            /// Timeout has id 551, after the three Alarms ids 547 to 549 and not next to Reset.
            /// </summary>
            internal static IDataElementAddress UserLevels_Timeout = new DataElementAddress(Root, 551, 0);

            /// <summary>
            /// The Cur, User1 and User2 blocks list the same nine categories in the same order.
            /// Alarms sits apart at 547, 548 and 549, and the other eight run from 523 for Cur.
            /// </summary>
            internal static IDataElementAddress UserLevels_CurAlarms = new DataElementAddress(Root, 547, 0);
            internal static IDataElementAddress UserLevels_CurVentSettings = new DataElementAddress(Root, 523, 0);
            internal static IDataElementAddress UserLevels_CurOutputsTemp = new DataElementAddress(Root, 524, 0);
            internal static IDataElementAddress UserLevels_CurClocks = new DataElementAddress(Root, 525, 0);
            internal static IDataElementAddress UserLevels_CurHistory = new DataElementAddress(Root, 526, 0);
            internal static IDataElementAddress UserLevels_CurCurves = new DataElementAddress(Root, 527, 0);
            internal static IDataElementAddress UserLevels_CurManagement = new DataElementAddress(Root, 528, 0);
            internal static IDataElementAddress UserLevels_CurPrograms = new DataElementAddress(Root, 529, 0);
            internal static IDataElementAddress UserLevels_CurSetup = new DataElementAddress(Root, 530, 0);

            /// <summary>
            /// In User1, every category except Alarms is 8 above its Cur counterpart, for example
            /// VentSettings 523 plus 8 gives 531.
            /// </summary>
            internal static IDataElementAddress UserLevels_User1Alarms = new DataElementAddress(Root, 548, 0);
            internal static IDataElementAddress UserLevels_User1VentSettings = new DataElementAddress(Root, 531, 0);
            internal static IDataElementAddress UserLevels_User1OutputsTemp = new DataElementAddress(Root, 532, 0);
            internal static IDataElementAddress UserLevels_User1Clocks = new DataElementAddress(Root, 533, 0);
            internal static IDataElementAddress UserLevels_User1History = new DataElementAddress(Root, 534, 0);
            internal static IDataElementAddress UserLevels_User1Curves = new DataElementAddress(Root, 535, 0);
            internal static IDataElementAddress UserLevels_User1Management = new DataElementAddress(Root, 536, 0);
            internal static IDataElementAddress UserLevels_User1Programs = new DataElementAddress(Root, 537, 0);
            internal static IDataElementAddress UserLevels_User1Setup = new DataElementAddress(Root, 538, 0);

            /// <summary>
            /// User2 repeats the 8 offset from User1, for example VentSettings 531 plus 8 gives
            /// 539. A new category needs one id in each of the three blocks.
            /// </summary>
            internal static IDataElementAddress UserLevels_User2Alarms = new DataElementAddress(Root, 549, 0);
            internal static IDataElementAddress UserLevels_User2VentSettings = new DataElementAddress(Root, 539, 0);
            internal static IDataElementAddress UserLevels_User2OutputsTemp = new DataElementAddress(Root, 540, 0);
            internal static IDataElementAddress UserLevels_User2Clocks = new DataElementAddress(Root, 541, 0);
            internal static IDataElementAddress UserLevels_User2History = new DataElementAddress(Root, 542, 0);
            internal static IDataElementAddress UserLevels_User2Curves = new DataElementAddress(Root, 543, 0);
            internal static IDataElementAddress UserLevels_User2Management = new DataElementAddress(Root, 544, 0);
            internal static IDataElementAddress UserLevels_User2Programs = new DataElementAddress(Root, 545, 0);
            internal static IDataElementAddress UserLevels_User2Setup = new DataElementAddress(Root, 546, 0);
        }

        #endregion
    }
}
