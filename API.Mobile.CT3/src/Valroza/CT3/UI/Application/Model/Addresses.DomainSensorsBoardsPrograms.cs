/*
 * Builds a fixed tree of data element addresses, each held in a static field of nested static
 * classes. Every address except four parentless roots is built from a parent address plus a
 * numeric element id and index 0, so a field's full address depends on the chain of Root fields
 * above it. Each nested class has a Root built from an enclosing class's Root, and its other
 * fields hang off that Root. Each class fills its fields in declaration order the first time it is
 * touched, so reading a child Root first runs the initializer of the class it depends on.
 */
#region Using Directives
using LanriLin.Communication.Facp;
#endregion

namespace Valroza.CT3.UI.Application.Model
{
	internal static partial class Addresses
	{
		internal static partial class Domain
		{
			internal static partial class LoadCell
			{
				internal static partial class HistoryWeek
				{
					/// <summary>
					/// Root hangs off the enclosing HistoryWeek's Root with id 347, and Today uses
					/// 347 again one level deeper. Today is therefore built under this Root rather
					/// than under HistoryWeek.Root.
					/// </summary>
					internal static class TodaysValues
					{
						/// <summary>
						/// Root must stay declared above Age and Today. Static field initializers
						/// run in textual order, so a child declared earlier would be built while
						/// Root still holds null.
						/// </summary>
						internal static IDataElementAddress Root = new DataElementAddress(HistoryWeek.Root, 347, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
					}
					/// <summary>
					/// Uses the same child ids as TodaysValues (458 and 347) but is parented on id
					/// 350, so the two classes expose matching elements under different roots.
					/// </summary>
					internal static class HistoryEntry
					{
						internal static IDataElementAddress Root = new DataElementAddress(HistoryWeek.Root, 350, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
					}
				}
			}
			
			/// <summary>
			/// Top of this subtree, hung off Domain.Root with id 692. IODefinition, History and
			/// HistoryWeek below all derive from this Root, so changing 692 moves every address in
			/// those nested classes too.
			/// </summary>
			internal static class MechanicalScale
			{
				internal static IDataElementAddress Root = new DataElementAddress(Domain.Root, 692, 0);
				internal static IDataElementAddress State = new DataElementAddress(Root, 106, 0);
				internal static IDataElementAddress SetAmount = new DataElementAddress(Root, 126, 0);

				/// <summary>
				/// Root here has no access modifier and so is private. Code outside reaches only
				/// Board and Port, which are already resolved against it.
				/// </summary>
				internal static class IODefinition
				{
					/// <summary>
					/// The same ids 129, 222 and 236 recur in every IODefinition in this file. Only
					/// the parent Root separates one group's Board and Port addresses from
					/// another's.
					/// </summary>
					static IDataElementAddress Root = new DataElementAddress(MechanicalScale.Root, 129, 0);
					internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
					internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
				}

				/// <summary>
				/// History (id 349) and HistoryWeek (id 689) have the same shape: NumberOf 173,
				/// NextEntry 179, TodaysValues 347 and HistoryEntry 350, each under its own Root.
				/// </summary>
				internal static class History
				{
					static IDataElementAddress Root = new DataElementAddress(MechanicalScale.Root, 349, 0);
					/// <summary>
					/// NumberOf is readonly here and in the sibling HistoryWeek, so it cannot be
					/// reassigned after type initialization. NextEntry and Root in these classes
					/// carry no such restriction.
					/// </summary>
					internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
					internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
					
					internal static class TodaysValues
					{
						/// <summary>
						/// History.Root is private, but a nested class may read its enclosing
						/// class's private members. Reading it here makes History's initializer run
						/// before the value is used.
						/// </summary>
						internal static IDataElementAddress Root = new DataElementAddress(History.Root, 347, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
					}

					internal static class HistoryEntry
					{
						internal static IDataElementAddress Root = new DataElementAddress(History.Root, 350, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
					}
				}	
				
				internal static class HistoryWeek
				{
					/// <summary>
					/// Root id 689 is the only difference from the History class above. Every child
					/// id below matches History's.
					/// </summary>
					static IDataElementAddress Root = new DataElementAddress(MechanicalScale.Root, 689, 0);
					internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
					internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
					
					internal static class TodaysValues
					{
						/// <summary>
						/// The name HistoryWeek resolves to the enclosing
						/// MechanicalScale.HistoryWeek, not LoadCell.HistoryWeek, because name
						/// lookup searches the innermost enclosing classes first.
						/// </summary>
						internal static IDataElementAddress Root = new DataElementAddress(HistoryWeek.Root, 347, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
					}

					internal static class HistoryEntry
					{
						internal static IDataElementAddress Root = new DataElementAddress(HistoryWeek.Root, 350, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
					}
				}			
			}

			/// <summary>
			/// Value (557) and InUse (277) sit directly under this Root. Id 277 is also used for
			/// InUse under NH3Sensor, IOBoard, both Output classes and ProgramInfo, each under its
			/// own parent.
			/// </summary>
			internal static class CO2Sensor
			{
				internal static IDataElementAddress Root = new DataElementAddress(Domain.Root, 99, 0);
				internal static IDataElementAddress Value = new DataElementAddress(Root, 557, 0);
				internal static IDataElementAddress InUse	= new DataElementAddress(Root, 277, 0);

				internal static class IODefinition
				{
					static IDataElementAddress Root = new DataElementAddress(CO2Sensor.Root, 129, 0);
					internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
					internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
				}
				
				internal static class History
				{
					static IDataElementAddress Root = new DataElementAddress(CO2Sensor.Root, 349, 0);
					internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
					internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
					
					/// <summary>
					/// Unlike the scale's TodaysValues, Root here is private, so code outside
					/// reaches only the value and time fields. HistoryEntry below keeps its Root
					/// internal.
					/// </summary>
					internal static class TodaysValues
					{
						static IDataElementAddress Root = new DataElementAddress(CO2Sensor.History.Root, 347, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						/// <summary>
						/// Ids 817 and 818 are specific to this group, while NH3Sensor uses 819 and
						/// 820 in the same positions. The time ids 364 and 365 are shared by both
						/// groups.
						/// </summary>
						internal static IDataElementAddress MinCO2 = new DataElementAddress(Root, 817, 0);
						internal static IDataElementAddress MaxCO2 = new DataElementAddress(Root, 818, 0);
						internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
						internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
					}

					internal static class HistoryEntry
					{
						/// <summary>
						/// Built from the fully qualified CO2Sensor.History.Root with id 350. Its
						/// children repeat the TodaysValues ids exactly, so the two classes differ
						/// only in the parent id (347 versus 350).
						/// </summary>
						internal static IDataElementAddress Root = new DataElementAddress(CO2Sensor.History.Root, 350, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress MinCO2 = new DataElementAddress(Root, 817, 0);
						internal static IDataElementAddress MaxCO2 = new DataElementAddress(Root, 818, 0);
						internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
						internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
					}
				}
			}

			/// <summary>
			/// Matches CO2Sensor member for member. Only the root id (769), the value id (770) and
			/// the min/max ids (819 and 820) differ, while InUse, IODefinition and History keep the
			/// same ids.
			/// </summary>
			internal static class NH3Sensor
			{
				internal static IDataElementAddress Root = new DataElementAddress(Domain.Root, 769, 0);
				internal static IDataElementAddress Value = new DataElementAddress(Root, 770, 0);
				internal static IDataElementAddress InUse	= new DataElementAddress(Root, 277, 0);

				internal static class IODefinition
				{
					static IDataElementAddress Root = new DataElementAddress(NH3Sensor.Root, 129, 0);
					internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
					internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
				}
				
				internal static class History
				{
					static IDataElementAddress Root = new DataElementAddress(NH3Sensor.Root, 349, 0);
					internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
					internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
					
					internal static class TodaysValues
					{
						/// <summary>
						/// Private like CO2Sensor's counterpart, and qualified as
						/// NH3Sensor.History.Root to name the enclosing History explicitly.
						/// </summary>
						static IDataElementAddress Root = new DataElementAddress(NH3Sensor.History.Root, 347, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress MinNH3 = new DataElementAddress(Root, 819, 0);
						internal static IDataElementAddress MaxNH3 = new DataElementAddress(Root, 820, 0);
						internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
						internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
					}

					internal static class HistoryEntry
					{
						internal static IDataElementAddress Root = new DataElementAddress(NH3Sensor.History.Root, 350, 0);
						internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
						internal static IDataElementAddress MinNH3 = new DataElementAddress(Root, 819, 0);
						internal static IDataElementAddress MaxNH3 = new DataElementAddress(Root, 820, 0);
						internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
						internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
					}
				}
			}

			/// <summary>
			/// The four temperature classes differ only in root id: 92, 261, 577 and 448 under
			/// Domain.Root. TempValue 195, TempCorrection 190 and the IODefinition ids are
			/// identical under each.
			/// </summary>
			internal static class OutsideTempSensor
			{
				internal static IDataElementAddress Root = new DataElementAddress(Domain.Root, 92, 0);
				internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
				internal static IDataElementAddress TempCorrection = new DataElementAddress(Root, 190, 0);
				
				internal static class IODefinition
				{
					static IDataElementAddress Root = new DataElementAddress(OutsideTempSensor.Root, 129, 0);
					internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
					internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
				}
			}

			internal static class SpareTempSensor
			{
				/// <summary>
				/// Id 261 under Domain.Root. The member ids repeat those of OutsideTempSensor, so
				/// only this Root separates the two groups.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(Domain.Root, 261, 0);
				internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
				internal static IDataElementAddress TempCorrection = new DataElementAddress(Root, 190, 0);
				
				internal static class IODefinition
				{
					static IDataElementAddress Root = new DataElementAddress(SpareTempSensor.Root, 129, 0);
					internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
					internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
				}
			}

			internal static class DrinkerTempSensor
			{
				/// <summary>
				/// Id 577 under Domain.Root, with the same member layout as the other temperature
				/// classes.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(Domain.Root, 577, 0);
				internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
				internal static IDataElementAddress TempCorrection = new DataElementAddress(Root, 190, 0);
				
				internal static class IODefinition
				{
					static IDataElementAddress Root = new DataElementAddress(DrinkerTempSensor.Root, 129, 0);
					internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
					internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
				}
			}

			internal static class AuxTempSensor
			{
				/// <summary>
				/// Id 448 under Domain.Root, with the same member layout as the other temperature
				/// classes.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(Domain.Root, 448, 0);
				internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
				internal static IDataElementAddress TempCorrection = new DataElementAddress(Root, 190, 0);
				
				internal static class IODefinition
				{
					static IDataElementAddress Root = new DataElementAddress(AuxTempSensor.Root, 129, 0);
					internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
					internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
				}
			}
		}

		internal static class BoardList
		{
			/// <summary>
			/// Starts a separate tree. Root uses the parentless constructor overload with id 272
			/// and index 0, so none of these addresses depend on Domain.Root.
			/// </summary>
			static IDataElementAddress Root = new DataElementAddress(272, 0);
			internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
			internal static IDataElementAddress Scan = new DataElementAddress(Root, 431, 0);
			
			// SubTable 
			internal static class IOBoard
			{
				/// <summary>
				/// Board records sit under BoardList.Root with id 11. Every field below is an
				/// element of that record at index 0; none takes a per-board index.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(BoardList.Root, 11, 0);
				internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
				internal static IDataElementAddress Connected = new DataElementAddress(Root, 35, 0);
				internal static IDataElementAddress Version = new DataElementAddress(Root, 118, 0);
				internal static IDataElementAddress BusType = new DataElementAddress(Root, 34, 0);
				internal static IDataElementAddress NrAnalogIn = new DataElementAddress(Root, 269, 0);
				internal static IDataElementAddress NrAnalogOut = new DataElementAddress(Root, 271, 0);
				/// <summary>
				/// The four I/O counts use ids 268 to 271 in a different order from their
				/// declaration: digital in 268, analog in 269, digital out 270, analog out 271.
				/// </summary>
				internal static IDataElementAddress NrDigitalIn	= new DataElementAddress(Root, 268, 0);
				internal static IDataElementAddress NrDigitalOut = new DataElementAddress(Root, 270, 0);
				internal static IDataElementAddress NrAuxilaryIn = new DataElementAddress(Root, 478, 0);
				internal static IDataElementAddress Enabled	= new DataElementAddress(Root, 146, 0);
				internal static IDataElementAddress InUse = new DataElementAddress(Root, 277, 0);
				

				internal static IDataElementAddress Info = new DataElementAddress(Root, 86, 0);
				internal static IDataElementAddress Remove = new DataElementAddress(Root, 93, 0);


				internal static IDataElementAddress BoardType = new DataElementAddress(Root, 267, 0);
				internal static IDataElementAddress SwitchState = new DataElementAddress(Root, 143, 0);
				internal static IDataElementAddress OutputState = new DataElementAddress(Root, 144, 0);

				internal static IDataElementAddress ControlledBy = new DataElementAddress(Root, 433, 0);
				/// <summary>
				/// FirstRelayNumber and LastRelayNumber use ids 79 and 87, the same ids that
				/// FirstOutputNumber and LastOutputNumber use under RelayBoard and AnOutBoard.
				/// </summary>
				internal static IDataElementAddress FirstRelayNumber = new DataElementAddress(Root, 79, 0);
				internal static IDataElementAddress LastRelayNumber = new DataElementAddress(Root, 87, 0);
			}
		}

		internal static class RelayConfig
		{
			/// <summary>
			/// Parentless root with id 275. The chain runs RelayConfig (275), then RelayBoard (14),
			/// then Output (177), so Output's address passes through all three levels.
			/// </summary>
			static IDataElementAddress Root = new DataElementAddress(275, 0);
			internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
			/// <summary>
			/// RelayCount (640) sits beside NumberOf (173) directly under this Root; AnOutConfig
			/// has no counterpart.
			/// </summary>
			internal static IDataElementAddress RelayCount = new DataElementAddress(Root, 640, 0);
			
			// SubTable 
			internal static class RelayBoard
			{
				internal static IDataElementAddress Root = new DataElementAddress(RelayConfig.Root, 14, 0);
				internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
				internal static IDataElementAddress NumberOfOutputs = new DataElementAddress(Root, 91, 0);
				internal static IDataElementAddress FirstOutputNumber = new DataElementAddress(Root, 79, 0);
				internal static IDataElementAddress LastOutputNumber = new DataElementAddress(Root, 87, 0);
				
				// SubTable
				internal static class Output
				{
					/// <summary>
					/// Built from the fully qualified RelayConfig.RelayBoard.Root. Reading it runs
					/// RelayBoard's initializer, and through it RelayConfig's, before this class
					/// can use the value.
					/// </summary>
					internal static IDataElementAddress Root = new DataElementAddress(RelayConfig.RelayBoard.Root, 177, 0);
					internal static IDataElementAddress InUse = new DataElementAddress(Root, 277, 0);
				}
			}
		}

		internal static class AnOutConfig
		{
			/// <summary>
			/// Same layout as RelayConfig: Board 222, NumberOfOutputs 91, First/Last 79/87, and
			/// Output 177 with InUse 277. It differs in root id 284 and board id 299.
			/// </summary>
			static IDataElementAddress Root = new DataElementAddress(284, 0);
			internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
			
			// SubTable
			internal static class AnOutBoard
			{
				internal static IDataElementAddress Root = new DataElementAddress(AnOutConfig.Root, 299, 0);
				internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
				internal static IDataElementAddress NumberOfOutputs = new DataElementAddress(Root, 91, 0);
				internal static IDataElementAddress FirstOutputNumber = new DataElementAddress(Root, 79, 0);
				internal static IDataElementAddress LastOutputNumber = new DataElementAddress(Root, 87, 0);
				
				// SubTable 
				internal static class Output
				{
					/// <summary>
					/// Chains through AnOutConfig.AnOutBoard.Root, so it is distinct from the relay
					/// Output even though both use ids 177 and 277.
					/// </summary>
					internal static IDataElementAddress Root = new DataElementAddress(AnOutConfig.AnOutBoard.Root, 177, 0);
					internal static IDataElementAddress InUse = new DataElementAddress(Root, 277, 0);
				}
			}
		}

		internal static class Programs
		{
			/// <summary>
			/// Parentless root with id 413, readonly like ProgramInfo.Root. All ten fields below
			/// hang directly from it, and none passes through ProgramInfo.
			/// </summary>
			static readonly IDataElementAddress Root = new DataElementAddress(413, 0);
			internal static IDataElementAddress CurrentProgram = new DataElementAddress(Root, 415, 0);
			internal static IDataElementAddress LastActivatedProgram = new DataElementAddress(Root, 416, 0);
			internal static IDataElementAddress LastSavedProgram = new DataElementAddress(Root, 563, 0);

			/// <summary>
			/// The ids in this block are not in declaration order. DeleteSelectedProgram (396)
			/// falls between ActivateSaveProgram (395) and ActivateYesterdaysProgram (397).
			/// </summary>
			internal static IDataElementAddress SelectedProgramNumber = new DataElementAddress(Root, 391, 0);
			internal static IDataElementAddress ActivateSelectedProgram = new DataElementAddress(Root, 392, 0);
			internal static IDataElementAddress DeleteSelectedProgram = new DataElementAddress(Root, 396, 0);
			internal static IDataElementAddress SaveProgramNumber = new DataElementAddress(Root, 393, 0);
			internal static IDataElementAddress SaveProgramName = new DataElementAddress(Root, 394, 0);
			internal static IDataElementAddress ActivateSaveProgram = new DataElementAddress(Root, 395, 0);
			internal static IDataElementAddress ActivateYesterdaysProgram = new DataElementAddress(Root, 397, 0);

			internal static class ProgramInfo
			{
				/// <summary>
				/// Nested under Programs with id 414. Root is private and readonly, so code outside
				/// reaches only Name (168) and InUse (277).
				/// </summary>
				static readonly IDataElementAddress Root = new DataElementAddress(Programs.Root, 414, 0);
				internal static IDataElementAddress Name = new DataElementAddress(Root, 168, 0);
				internal static IDataElementAddress InUse = new DataElementAddress(Root, 277, 0);
			}
		}
	}
}
