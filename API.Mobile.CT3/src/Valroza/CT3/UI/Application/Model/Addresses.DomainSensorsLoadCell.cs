/*
 * Builds a fixed tree of data-element addresses for the Domain sensors, holding no methods and
 * reading or writing no values. Each static field wraps a parent address and a number in a
 * DataElementAddress, so a leaf such as LoadCell.CalibrationCache.ZeroCounts is reached by the
 * chain Domain.Root, 690, 209, 313. In every group a Root field is created first and then passed
 * as the parent to its siblings and to the Roots of nested classes, so the nesting of the static
 * classes mirrors the nesting of the addresses. The same child numbers recur under many roots, for
 * example 129 for IODefinition with 222 Board and 236 Port, 347 for today's values and 350 for a
 * history entry, so the parent chain is what keeps them apart.
 */
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    static partial class Addresses
    {
        internal static partial class Domain
        {
            internal static partial class DrinkerTempSensor_History
            {
                /// <summary>
                /// Todays Drinker temp values
                /// </summary>
                internal static class TodaysValues
                {
                    /// <summary>
                    /// Today's record sits at 347 under the enclosing DrinkerTempSensor_History
                    /// root. Root must stay above the fields that use it, because C# runs static
                    /// field initializers in textual order; moved below them, the other fields
                    /// would be built with a null parent.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.DrinkerTempSensor_History.Root, 347, 0);

                    /// <summary>
                    /// The five leaf numbers 458, 166, 364, 165 and 365 are repeated unchanged in
                    /// HistoryEntry and in AuxSensor_History, so only the root above them tells
                    /// today's values from a history entry.
                    /// </summary>
                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }
                
                /// <summary>
                /// History Entry
                /// </summary>
                internal static class HistoryEntry
                {
                    /// <summary>
                    /// A history entry hangs at 350 beside today's record at 347 under the same
                    /// parent. Example: today's MinTemp is parent, 347, 166, while a history
                    /// entry's MinTemp is parent, 350, 166.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.DrinkerTempSensor_History.Root, 350, 0);

                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }
            }

            /// <summary>
            /// A second temperature history with the same layout as DrinkerTempSensor_History, but
            /// placed directly under Domain.Root at 480.
            /// </summary>
            internal static class AuxSensor_History
            {
                /// <summary>
                /// Root is private, so only this class and its nested classes can use it as a
                /// parent; C# lets nested types read private members of the enclosing type.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 480, 0);

                /// <summary>
                /// NumberOf at 173 and NextEntry at 179 sit directly under the history root, and
                /// the same pair recurs under every History and HistoryWeek root in this file.
                /// NumberOf is readonly and cannot be reassigned after initialization, while
                /// NextEntry and most other fields here can.
                /// </summary>
                internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                /// <summary>
                /// Todays div. values
                /// </summary>
                internal static class TodaysValues
                {
                    /// <summary>
                    /// Reading AuxSensor_History.Root from this nested class runs that class's
                    /// static initializers first, so the parent is already built even though it
                    /// lives in another class. This Root is internal although its parent is
                    /// private.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.AuxSensor_History.Root, 347, 0);

                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }
                
                /// <summary>
                /// History Entry
                /// </summary>
                internal static class HistoryEntry
                {
                    /// <summary>
                    /// The chain for an aux history entry is Domain.Root, 480, 350, and each leaf
                    /// below adds one more number, such as 166 for MinTemp.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.AuxSensor_History.Root, 350, 0);

                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }
            }

            /// <summary>
            /// A sensor pair at 96 holds two flags directly on its root, UsedInAverage at 258 and
            /// BackupSensor at 133, while the temperature readings sit one level deeper in
            /// TempSensor.
            /// </summary>
            internal static class SensorPair
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 96, 0);
                internal static IDataElementAddress UsedInAverage = new DataElementAddress(Root, 258, 0);
                internal static IDataElementAddress BackupSensor = new DataElementAddress(Root, 133, 0);

                internal static class TempSensor
                {
                    /// <summary>
                    /// The sensor root at 194 is private; callers reach only TempValue at 195 and
                    /// TempCorrection at 190, plus the IODefinition group built from it.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.SensorPair.Root, 194, 0);
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                    internal static IDataElementAddress TempCorrection = new DataElementAddress(Root, 190, 0);

                    internal static class IODefinition
                    {
                        /// <summary>
                        /// The IODefinition chain for the board of this pair is Domain.Root, 96,
                        /// 194, 129, 222; every IODefinition in this file uses the same 129, 222
                        /// and 236 beneath its own root.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.SensorPair.TempSensor.Root, 129, 0);
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                    }
                }
            }

            /// <summary>
            /// Line-for-line the same layout as SensorPair, with 673 in place of 96 as the root
            /// number. Because the two classes are written out separately, a child added to one
            /// does not appear in the other.
            /// </summary>
            internal static class EggRoomSensorPair
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 673, 0);
                internal static IDataElementAddress UsedInAverage = new DataElementAddress(Root, 258, 0);
                internal static IDataElementAddress BackupSensor = new DataElementAddress(Root, 133, 0);

                internal static class TempSensor
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomSensorPair.Root, 194, 0);
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                    internal static IDataElementAddress TempCorrection = new DataElementAddress(Root, 190, 0);

                    internal static class IODefinition
                    {
                        /// <summary>
                        /// Example: the port of the egg-room pair resolves to Domain.Root, 673,
                        /// 194, 129, 236, which differs from SensorPair's port only at the second
                        /// step.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomSensorPair.TempSensor.Root, 129, 0);
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                    }
                }
            }

            /// <summary>
            /// SPSensor sits at 105 and pairs a level with a correction twice: ZeroLevel 217 with
            /// ZeroCorrection 218 and HighLevel 155 with HighCorrection 153. DrinkerPressureSensor
            /// uses the same four numbers.
            /// </summary>
            internal static class SPSensor
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 105, 0);

                internal static IDataElementAddress SPValue = new DataElementAddress(Root, 187, 0);
                internal static IDataElementAddress ZeroLevel = new DataElementAddress(Root, 217, 0);
                internal static IDataElementAddress ZeroCorrection = new DataElementAddress(Root, 218, 0);
                internal static IDataElementAddress HighLevel = new DataElementAddress(Root, 155, 0);
                internal static IDataElementAddress HighCorrection = new DataElementAddress(Root, 153, 0);
                /// <summary>
                /// This RHSensor is a child of the SPSensor root, giving the chain Domain.Root,
                /// 105, 95. The top-level RHSensor class also uses 95 but directly under
                /// Domain.Root, so the two addresses differ despite the shared number.
                /// </summary>
                internal static IDataElementAddress RHSensor = new DataElementAddress(Root, 95, 0);


                internal static class IODefinition
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.SPSensor.Root, 129, 0);
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                }
            }

            internal static class DrinkerPressureSensor
            {
                /// <summary>
                /// The drinker pressure root is 575. Its value uses 215, the same number
                /// LoadCell.Value uses under 690.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 575, 0);

                internal static IDataElementAddress DrinkerPressureValue = new DataElementAddress(Root, 215, 0);
                internal static IDataElementAddress ZeroLevel = new DataElementAddress(Root, 217, 0);
                internal static IDataElementAddress ZeroCorrection = new DataElementAddress(Root, 218, 0);
                internal static IDataElementAddress HighLevel = new DataElementAddress(Root, 155, 0);
                internal static IDataElementAddress HighCorrection = new DataElementAddress(Root, 153, 0);

                internal static class IODefinition
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.DrinkerPressureSensor.Root, 129, 0);
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                }
            }

            internal static class PDSAirPressureSensor
            {
                /// <summary>
                /// The PDS air pressure root is 581 with its value at 582. State uses 188, the
                /// number LoadCell.Status and CalibrationCache.Status use under their own roots.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 581, 0);

                internal static IDataElementAddress PDSAirPressureValue = new DataElementAddress(Root, 582, 0);
                internal static IDataElementAddress State = new DataElementAddress(Root, 188, 0);


                internal static class IODefinition
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.PDSAirPressureSensor.Root, 129, 0);
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                }
            }

            internal static class RHSensor
            {
                /// <summary>
                /// The humidity sensor root is 95 directly under Domain.Root, with Value at 241 and
                /// Correction at 136; EggRoomRHSensor repeats these numbers under 672.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 95, 0);

                internal static IDataElementAddress Value = new DataElementAddress(Root, 241, 0);
                internal static IDataElementAddress Correction = new DataElementAddress(Root, 136, 0);

                internal static class IODefinition
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.RHSensor.Root, 129, 0);
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                }

                internal static class History
                {
                    /// <summary>
                    /// The humidity history root is 349 under the sensor root, the same number the
                    /// LoadCell history uses under 690. It is private, so callers see only
                    /// NumberOf, NextEntry and the nested groups.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.RHSensor.Root, 349, 0);

                    internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                    /// <summary>
                    /// Todays RH values
                    /// </summary>
                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Unlike the temperature histories, this today's-values Root is private,
                        /// so only the five leaf addresses are reachable from outside. MinRH at 366
                        /// and MaxRH at 367 replace the temperature pair 166 and 165, while the
                        /// time numbers 364 and 365 stay the same.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.RHSensor.History.Root, 347, 0);

                        /// <summary>
                        /// The leaves depend only on Root, so their order among themselves does not
                        /// affect initialization; only Root has to come first.
                        /// </summary>
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress MinRH = new DataElementAddress(Root, 366, 0);
                        internal static IDataElementAddress MaxRH = new DataElementAddress(Root, 367, 0);
                        internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                        internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                    }

                    /// <summary>
                    /// History Entry
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// This HistoryEntry Root is internal, unlike TodaysValues.Root just above,
                        /// so callers can also build on the entry root. The chain is Domain.Root,
                        /// 95, 349, 350.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.RHSensor.History.Root, 350, 0);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress MinRH = new DataElementAddress(Root, 366, 0);
                        internal static IDataElementAddress MaxRH = new DataElementAddress(Root, 367, 0);
                        internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                        internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                    }
                }
            }

            internal static class EggRoomRHSensor
            {
                /// <summary>
                /// The egg-room humidity sensor at 672 repeats the whole RHSensor layout, including
                /// IODefinition, History, TodaysValues and HistoryEntry, with only the root number
                /// changed.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 672, 0);

                internal static IDataElementAddress Value = new DataElementAddress(Root, 241, 0);
                internal static IDataElementAddress Correction = new DataElementAddress(Root, 136, 0);

                internal static class IODefinition
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomRHSensor.Root, 129, 0);
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                }

                internal static class History
                {
                    /// <summary>
                    /// Example: the egg-room history count resolves to Domain.Root, 672, 349, 173,
                    /// matching RHSensor's count except for the second step.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomRHSensor.Root, 349, 0);

                    internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                    /// <summary>
                    /// Todays RH values
                    /// </summary>
                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Today's egg-room humidity values resolve to Domain.Root, 672, 349, 347,
                        /// and each leaf adds 458, 366, 367, 364 or 365.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomRHSensor.History.Root, 347, 0);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress MinRH = new DataElementAddress(Root, 366, 0);
                        internal static IDataElementAddress MaxRH = new DataElementAddress(Root, 367, 0);
                        internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                        internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                    }

                    /// <summary>
                    /// History Entry
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// A history entry differs from today's record only by 350 in place of 347
                        /// at the fourth step.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomRHSensor.History.Root, 350, 0);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress MinRH = new DataElementAddress(Root, 366, 0);
                        internal static IDataElementAddress MaxRH = new DataElementAddress(Root, 367, 0);
                        internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                        internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                    }
                }
            }

            internal static class Potentiometer
            {
                /// <summary>
                /// The potentiometer root is 552 with Value at 553. InUse uses 277, the same number
                /// LoadCell.InUse uses under 690.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 552, 0);
                internal static IDataElementAddress Value = new DataElementAddress(Root, 553, 0);
                internal static IDataElementAddress InUse = new DataElementAddress(Root, 277, 0);

                internal static class IODefinition
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Potentiometer.Root, 129, 0);
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                }
            }

            internal static partial class LoadCell
            {
                /// <summary>
                /// The load cell root is 690. It carries the most addresses in this file: readings,
                /// calibration settings, a time stamp, a calibration cache and two histories.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 690, 0);

                /// <summary>
                /// Three separate value addresses sit side by side: Value at 215, LoadCellValue at
                /// 691 and AdjustedValue at 753, each one step below the load cell root.
                /// </summary>
                internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
                internal static IDataElementAddress LoadCellValue = new DataElementAddress(Root, 691, 0);
                internal static IDataElementAddress AdjustedValue = new DataElementAddress(Root, 753, 0);
                internal static IDataElementAddress InUse = new DataElementAddress(Root, 277, 0);
                internal static IDataElementAddress BinCapacity = new DataElementAddress(Root, 727, 0);
                /// <summary>
                /// Weight at 331 and ZeroCounts at 313 reappear in CalibrationCache, one level
                /// deeper. Example: LoadCell.Weight is 690, 331, while CalibrationCache.Weight is
                /// 690, 209, 331.
                /// </summary>
                internal static IDataElementAddress Weight = new DataElementAddress(Root, 331, 0);
                internal static IDataElementAddress ZeroCounts = new DataElementAddress(Root, 313, 0);
                /// <summary>
                /// Span at 345 and Offset at 312 exist only on the load cell root, with no match in
                /// CalibrationCache.
                /// </summary>
                internal static IDataElementAddress Span = new DataElementAddress(Root, 345, 0);
                internal static IDataElementAddress Offset = new DataElementAddress(Root, 312, 0);
                /// <summary>
                /// Filter at 216, Stability at 266 and Status at 188 are also repeated under
                /// CalibrationCache with the same numbers.
                /// </summary>
                internal static IDataElementAddress Filter = new DataElementAddress(Root, 216, 0);
                internal static IDataElementAddress Stability = new DataElementAddress(Root, 266, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                /// <summary>
                /// Calibrate at 475 is the last direct child of the load cell root; the remaining
                /// addresses sit in the nested groups below.
                /// </summary>
                internal static IDataElementAddress Calibrate = new DataElementAddress(Root, 475, 0);

                internal static class IODefinition
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.LoadCell.Root, 129, 0);
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                }

                internal static class TimeStamp
                {
                    /// <summary>
                    /// The time stamp root at 332 has one child, Date at 8, giving the chain
                    /// Domain.Root, 690, 332, 8.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.LoadCell.Root, 332, 0);
                    internal static IDataElementAddress Date = new DataElementAddress(Root, 8, 0);
                }

                internal static class CalibrationCache
                {
                    /// <summary>
                    /// The calibration cache at 209 repeats ZeroCounts, Weight, Filter, Stability
                    /// and Status from the load cell root. It adds CalibrationCounts at 330 and
                    /// Unit at 740, and has no Span or Offset.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.LoadCell.Root, 209, 0);
                    internal static IDataElementAddress ZeroCounts = new DataElementAddress(Root, 313, 0);
                    internal static IDataElementAddress CalibrationCounts = new DataElementAddress(Root, 330, 0);
                    internal static IDataElementAddress Weight = new DataElementAddress(Root, 331, 0);
                    internal static IDataElementAddress Unit = new DataElementAddress(Root, 740, 0);
                    internal static IDataElementAddress Filter = new DataElementAddress(Root, 216, 0);
                    internal static IDataElementAddress Stability = new DataElementAddress(Root, 266, 0);
                    internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                }

                internal static class History
                {
                    /// <summary>
                    /// The bin history root is 349 under 690. Like the other histories it is
                    /// private, and its NumberOf at 173 is readonly.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.LoadCell.Root, 349, 0);

                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                    /// <summary>
                    /// Todays bin values
                    /// </summary>
                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Today's bin record is at 347 under the history root.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.LoadCell.History.Root, 347, 0);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        /// <summary>
                        /// Today also uses 347, so its chain is 690, 349, 347, 347. It is a
                        /// separate address object from the TodaysValues Root above it, even though
                        /// both end in the same number.
                        /// </summary>
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                    }

                    /// <summary>
                    /// History Entry
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// A bin history entry is at 350 under the same history root as today's
                        /// record.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.LoadCell.History.Root, 350, 0);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        /// <summary>
                        /// The entry's Today resolves to 690, 349, 350, 347, and differs from
                        /// TodaysValues.Today only at the third step.
                        /// </summary>
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                    }
                }

                internal static partial class HistoryWeek
                {
                    /// <summary>
                    /// The week history has its own root at 689 directly under the load cell root,
                    /// separate from the History root at 349. It defines only the NumberOf and
                    /// NextEntry pair.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.LoadCell.Root, 689, 0);

                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
                }
            }
        }
    }
}
