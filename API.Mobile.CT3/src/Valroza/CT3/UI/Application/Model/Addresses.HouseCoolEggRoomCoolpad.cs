/*
 * Builds a fixed tree of data element addresses for the house and its equipment groups. Each
 * static field is a DataElementAddress made from a parent address and a number, and every entry
 * here passes 0 as the third argument. The nested static classes mirror the tree: a group's Root
 * hangs off its enclosing group's Root, and its other fields hang off that Root. Callers take a
 * field by its class path, such as Addresses.House.Cool.AverageTemp.TempValue, and get an
 * IDataElementAddress back; nothing here reads or writes data.
 */
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model {
    internal static partial class Addresses {
        internal static partial class House {
            internal static partial class BirdWeigher {
                internal static partial class HistoryWeek {
                    /// <summary>
                    /// TodaysValues and HistoryEntry below declare the same six members with the
                    /// same numbers. They differ only in the number their Root takes under
                    /// HistoryWeek.Root: 347 here and 350 there.
                    /// </summary>
                    internal static class TodaysValues {
                        /// <summary>
                        /// Keep Root above its members. Static field initializers run in textual
                        /// order, so a member declared before Root would be built with a null
                        /// parent. Reading HistoryWeek.Root first runs that class's static
                        /// initialization, so the parent always exists by the time this Root is
                        /// built.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.HistoryWeek.Root, 347, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Weight = new DataElementAddress(Root, 456, 0);
                        internal static IDataElementAddress Standard = new DataElementAddress(Root, 457, 0);
                        internal static IDataElementAddress Growth = new DataElementAddress(Root, 452, 0);
                        internal static IDataElementAddress Uniformity = new DataElementAddress(Root, 454, 0);
                        internal static IDataElementAddress Number = new DataElementAddress(Root, 453, 0);
                    }
                    internal static class HistoryEntry {
                        /// <summary>
                        /// This Root is the only line that separates HistoryEntry from
                        /// TodaysValues. When copying a group, change this number and keep the
                        /// member numbers.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.HistoryWeek.Root, 350, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Weight = new DataElementAddress(Root, 456, 0);
                        internal static IDataElementAddress Standard = new DataElementAddress(Root, 457, 0);
                        internal static IDataElementAddress Growth = new DataElementAddress(Root, 452, 0);
                        internal static IDataElementAddress Uniformity = new DataElementAddress(Root, 454, 0);
                        internal static IDataElementAddress Number = new DataElementAddress(Root, 453, 0);
                    }
                }
            }
			/// <summary>
			/// WaterPressure, AugerRuntime and FlushFeedback share one shape: a StateInput group
			/// under 106 with State at 188, and an IODefinition group under 129 holding Board at
			/// 222 and Port at 236. Only the group's own Root number differs (122, 31, 80).
			/// FlushFeedback has no TimeDelay.
			/// </summary>
			internal static class WaterPressure {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 122, 0);
                internal static IDataElementAddress TimeDelay = new DataElementAddress(Root, 197, 0);
				internal static class StateInput {           
					/// <summary>
					/// This private Root hides WaterPressure.Root inside StateInput, which is why
					/// the parent is named by its full path. A bare Root in this initializer would
					/// refer to this same field, which is still null while its initializer runs.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.WaterPressure.Root, 106, 0);
					internal static IDataElementAddress State = new DataElementAddress(Root, 188, 0);
					internal static class IODefinition {
						/// <summary>
						/// IODefinition can read StateInput's private Root only because it is
						/// nested inside StateInput. Moving IODefinition out of StateInput would
						/// stop this line compiling.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.WaterPressure.StateInput.Root, 129, 0);
						internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
						internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
					}
				}
			}
            internal static class AugerRuntime {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 31, 0);
                /// <summary>
                /// TimeDelay uses 197, the same number as WaterPressure.TimeDelay, but it is built
                /// on AugerRuntime.Root, so the two are separate fields.
                /// </summary>
                internal static IDataElementAddress TimeDelay = new DataElementAddress(Root, 197, 0);
				internal static class StateInput {           
					/// <summary>
					/// The full path must name AugerRuntime. A line copied unchanged from
					/// WaterPressure would still compile but would silently parent this group under
					/// WaterPressure.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.AugerRuntime.Root, 106, 0);
					internal static IDataElementAddress State = new DataElementAddress(Root, 188, 0);
					internal static class IODefinition {
						/// <summary>
						/// The path goes through AugerRuntime.StateInput.Root, which is reachable
						/// only because this class is nested inside that StateInput.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.AugerRuntime.StateInput.Root, 129, 0);
						internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
						internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
					}
				}
			}
            internal static class FlushFeedback {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 80, 0);
				internal static class StateInput {           
					/// <summary>
					/// As with AugerRuntime, the full path is what ties this StateInput to
					/// FlushFeedback rather than to another group with the same shape.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FlushFeedback.Root, 106, 0);
					internal static IDataElementAddress State = new DataElementAddress(Root, 188, 0);
					internal static class IODefinition {
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FlushFeedback.StateInput.Root, 129, 0);
						internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
						internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
					}
				}
			}
			/// <summary>
			/// Root is private, so outside code reaches only Value. The same holds for AgeDay and
			/// for every nested group below whose Root is private.
			/// </summary>
			internal static class MinTunnelFans {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 307, 0);
                internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
			}
			internal static class AgeDay {
				/// <summary>
				/// Built directly on House.Root under 259; the only member exposed is AgeDayNumber.
				/// </summary>
				private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 259, 0);
				internal static IDataElementAddress AgeDayNumber = new DataElementAddress(Root, 25, 0);
			}
			/// <summary>
			/// The number 314 appears three times: FixedAnticipationTime directly under
			/// Anticipation.Root, and again under SideWall and CeilingInlet. Each is built on its
			/// own Root, so the three are distinct fields.
			/// </summary>
			internal static class Anticipation {
				internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 30, 0);
				internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
				internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
				internal static IDataElementAddress FanStartupTime = new DataElementAddress(Root, 777, 0);
                internal static IDataElementAddress FixedAnticipationTime = new DataElementAddress(Root, 314, 0);
                internal static IDataElementAddress UseFixedInletAnticipation = new DataElementAddress(Root, 798, 0);
				internal static class SideWall {
                    /// <summary>
                    /// Inside SideWall this private Root hides Anticipation.Root. AnticipationType
                    /// and FixedAnticipationTime below are therefore built on SideWall's Root, not
                    /// on Anticipation's.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Anticipation.Root, 98, 0);
					internal static IDataElementAddress AnticipationType = new DataElementAddress(Root, 131, 0);
					internal static IDataElementAddress FixedAnticipationTime = new DataElementAddress(Root, 314, 0);
				}
				internal static class CeilingInlet {
                    /// <summary>
                    /// CeilingInlet repeats SideWall's members with the same numbers; only its Root
                    /// number, 426, differs from SideWall's 98.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Anticipation.Root, 426, 0);
					internal static IDataElementAddress AnticipationType = new DataElementAddress(Root, 131, 0);
					internal static IDataElementAddress FixedAnticipationTime = new DataElementAddress(Root, 314, 0);
				}
			}
			/// <summary>
			/// Cool, EggRoom, Coolpad and Sprinkler each use the same numbers for Description
			/// (142), Status (188) and Relay (276), each under its own Root. Cool, Coolpad and
			/// Sprinkler also share AllowedVentilationModes (125).
			/// </summary>
			internal static class Cool {
				internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 36, 0);
				internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress TimerLink = new DataElementAddress(Root, 202, 0);
				internal static IDataElementAddress AllowedVentilationModes = new DataElementAddress(Root, 125, 0);
				/// <summary>
				/// Cool, and the Coolpad and Sprinkler water timers, all put AverageTemp under 132,
				/// while EggRoom uses 675. Inside every AverageTemp, TempValue and SensorPair are
				/// 195 and 96.
				/// </summary>
				internal static class AverageTemp {
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Cool.Root, 132, 0);
					internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
					internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
				}
				internal static class Allowed {
					/// <summary>
					/// Allowed.Status reuses 188 like Cool.Status but sits on Allowed's Root, so it
					/// is a different address from Cool.Status.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Cool.Root, 124, 0);
					internal static IDataElementAddress DisableAboveRH = new DataElementAddress(Root, 226, 0);
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 245, 0);
					internal static IDataElementAddress End = new DataElementAddress(Root, 229, 0);
					/// <summary>
					/// This MinimumTemperature uses 234, while AbsMinTemp.MinimumTemperature below
					/// uses 166. Members with the same name can carry different numbers, so copy
					/// the number, not the name.
					/// </summary>
					internal static IDataElementAddress MinimumTemperature = new DataElementAddress(Root, 234, 0);
					internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
				}
				internal static class AbsMinTemp {
					/// <summary>
					/// AbsMinTemp exposes only MinimumTemperature; its Root is private and built
					/// under 306.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Cool.Root, 306, 0);
					internal static IDataElementAddress MinimumTemperature = new DataElementAddress(Root, 166, 0);
				}
				internal static class RuntimeToday {
					/// <summary>
					/// This is a chain of two private Roots: RuntimeToday under 243, then Today
					/// under 347. Today reaches the outer Root by its full path because its own
					/// Root hides it. EggRoom and Coolpad repeat the same chain.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Cool.Root, 243, 0);
					internal static class Today {
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Cool.RuntimeToday.Root, 347, 0);
						internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
					}
				}
			}
			/// <summary>
			/// EggRoom keeps Cool's TempOn, TempOff, Description, Status and Relay numbers. It adds
			/// RHOn, RHOff and SetpointRH, and has no Allowed, AbsMinTemp or
			/// AllowedVentilationModes group.
			/// </summary>
			internal static class EggRoom {
				internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 670, 0);
				internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
				internal static IDataElementAddress RHOn = new DataElementAddress(Root, 699, 0);
				internal static IDataElementAddress RHOff = new DataElementAddress(Root, 761, 0);
				internal static IDataElementAddress SetpointRH = new DataElementAddress(Root, 696, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
				internal static class AverageTemp {
					/// <summary>
					/// EggRoom's AverageTemp uses 675 where the other groups use 132; the members
					/// inside keep 195 and 96.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoom.Root, 675, 0);
					internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
					internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
				}
				internal static class RuntimeToday {
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoom.Root, 243, 0);
					internal static class Today {
						/// <summary>
						/// Identical to Cool.RuntimeToday.Today except for the EggRoom path.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoom.RuntimeToday.Root, 347, 0);
						internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
					}
				}
			}
			internal static class Coolpad {
				/// <summary>
				/// Coolpad's own Root is 37, next to Cool's 36; everything in Coolpad is built from
				/// here.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 37, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
				internal static IDataElementAddress AllowedVentilationModes = new DataElementAddress(Root, 125, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
				internal static class CoolpadFlush {
					/// <summary>
					/// CoolpadFlush (317) and SprinklerFlush (633) both expose Start at 245 and
					/// RunFor at 305. Start also shares 245 with every Allowed group.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.Root, 317, 0);
					internal static IDataElementAddress Start = new DataElementAddress(Root, 245, 0);
					internal static IDataElementAddress RunFor = new DataElementAddress(Root, 305, 0);
				}
                /// <summary>
                /// Matches SprinklerWaterTimer member for member, with three differences. 237 is
                /// named PrefillTime here and InitialWaterOnTime there. Coolpad adds FullOnTime
                /// (231). Sprinkler adds RelaySequence (632).
                /// </summary>
                internal static class CoolpadWaterTimer {
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.Root, 135, 0);
					internal static IDataElementAddress PrefillTime = new DataElementAddress(Root, 237, 0);
					internal static IDataElementAddress FullOnTime = new DataElementAddress(Root, 231, 0);
                    internal static IDataElementAddress RepetitionRate = new DataElementAddress(Root, 239, 0);
                    internal static IDataElementAddress RepetitionRateInterval = new DataElementAddress(Root, 240, 0);
                    /// <summary>
                    /// TempOn and TempOff use the same 193/192 pair as Cool and EggRoom, but here
                    /// they sit under the water timer's Root, not Coolpad.Root.
                    /// </summary>
                    internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                    internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                    internal static IDataElementAddress DisableAboveRH = new DataElementAddress(Root, 226, 0);
					internal static IDataElementAddress WaterOnTime = new DataElementAddress(Root, 255, 0);
					internal static IDataElementAddress WaterIncrease = new DataElementAddress(Root, 253, 0);
					internal static IDataElementAddress WaterMaxOnTime = new DataElementAddress(Root, 254, 0);
					internal static IDataElementAddress ExtraAgressiveAbove = new DataElementAddress(Root, 285, 0);
					internal static IDataElementAddress ExtraAgressiveBelow = new DataElementAddress(Root, 230, 0);
					internal static class AbsMinTemp {
						/// <summary>
						/// This uses the same 306/166 pair as Cool.AbsMinTemp, but it is parented
						/// on the water timer's private Root. It is reachable because AbsMinTemp is
						/// nested inside CoolpadWaterTimer.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.CoolpadWaterTimer.Root, 306, 0);
						internal static IDataElementAddress MinimumTemperature = new DataElementAddress(Root, 166, 0);
					}
					internal static class AverageTemp {
						/// <summary>
						/// Same 132/195/96 layout as Cool.AverageTemp, built under the water timer
						/// instead of Coolpad.Root.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.CoolpadWaterTimer.Root, 132, 0);
						internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
						internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
					}
				}
				internal static class Allowed {
					/// <summary>
					/// Shares 124 with Cool.Allowed but has only Start, End and Status. For
					/// Coolpad, DisableAboveRH sits under Humidistat and under the water timer
					/// instead.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.Root, 124, 0);
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 245, 0);
					internal static IDataElementAddress End = new DataElementAddress(Root, 229, 0);
					internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
				}
				internal static class Humidistat {
					/// <summary>
					/// Humidistat under 84 holds a DisableAboveRH and a Status, both distinct from
					/// the same-numbered fields elsewhere in Coolpad.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.Root, 84, 0);
					internal static IDataElementAddress DisableAboveRH = new DataElementAddress(Root, 226, 0);
					internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
				}
				internal static class RuntimeToday {
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.Root, 243, 0);
					internal static class Today {
						/// <summary>
						/// Same two-level chain as Cool.RuntimeToday.Today, rooted at
						/// Coolpad.RuntimeToday.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Coolpad.RuntimeToday.Root, 347, 0);
						internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
					}
				}

			}
			internal static partial class Sprinkler {
				/// <summary>
				/// Sprinkler's Root is 628, and its own numbers (629, 631, 632, 633) cluster close
				/// to it.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 628, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
				internal static IDataElementAddress AllowedVentilationModes = new DataElementAddress(Root, 125, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                /// <summary>
                /// SprinklerSequence (629, on Sprinkler.Root) and SprinklerWaterTimer.RelaySequence
                /// (632, on the timer's Root) are separate addresses.
                /// </summary>
                internal static IDataElementAddress SprinklerSequence = new DataElementAddress(Root, 629, 0);
				internal static class SprinklerFlush {
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Sprinkler.Root, 633, 0);
					internal static IDataElementAddress Start = new DataElementAddress(Root, 245, 0);
					internal static IDataElementAddress RunFor = new DataElementAddress(Root, 305, 0);
				}
                internal static class SprinklerWaterTimer {
					/// <summary>
					/// The timer's Root is private, so outside code reaches its members only
					/// through SprinklerWaterTimer's fields.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Sprinkler.Root, 631, 0);
                    internal static IDataElementAddress RelaySequence = new DataElementAddress(Root, 632, 0);
					/// <summary>
					/// Same number, 237, as CoolpadWaterTimer.PrefillTime, under a different name.
					/// </summary>
					internal static IDataElementAddress InitialWaterOnTime = new DataElementAddress(Root, 237, 0);
					internal static IDataElementAddress RepetitionRate = new DataElementAddress(Root, 239, 0);
                    internal static IDataElementAddress RepetitionRateInterval = new DataElementAddress(Root, 240, 0);
                    internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                    internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                    internal static IDataElementAddress DisableAboveRH = new DataElementAddress(Root, 226, 0);
					internal static IDataElementAddress WaterOnTime = new DataElementAddress(Root, 255, 0);
					internal static IDataElementAddress WaterIncrease = new DataElementAddress(Root, 253, 0);
					internal static IDataElementAddress WaterMaxOnTime = new DataElementAddress(Root, 254, 0);
					internal static IDataElementAddress ExtraAgressiveAbove = new DataElementAddress(Root, 285, 0);
					internal static IDataElementAddress ExtraAgressiveBelow = new DataElementAddress(Root, 230, 0);
					internal static class AbsMinTemp {
						/// <summary>
						/// Same 306/166 pair as the Coolpad timer's AbsMinTemp, tied to Sprinkler
						/// by this full path.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Sprinkler.SprinklerWaterTimer.Root, 306, 0);
						internal static IDataElementAddress MinimumTemperature = new DataElementAddress(Root, 166, 0);
					}
					internal static class AverageTemp {
						/// <summary>
						/// This path must name SprinklerWaterTimer. Copying the Coolpad line
						/// unchanged would compile but point this group at the Coolpad timer.
						/// </summary>
						private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Sprinkler.SprinklerWaterTimer.Root, 132, 0);
						internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
						internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
					}
				}
				internal static class Allowed {
					/// <summary>
					/// Same shape and numbers as Coolpad.Allowed, built on Sprinkler.Root instead.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Sprinkler.Root, 124, 0);
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 245, 0);
					internal static IDataElementAddress End = new DataElementAddress(Root, 229, 0);
					internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
				}
			}
        }
    }
}
