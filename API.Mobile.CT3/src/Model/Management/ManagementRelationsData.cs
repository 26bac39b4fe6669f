/*
 * Keeps a model of a house's relation values and of its counts of water meters, dump scales,
 * mechanical scales and load cells, filled from subscription callbacks sent by
 * App.CommunicationManager. Three address sets are built once: a combined set, and two sets whose
 * relation addresses carry Index 1 or Index 2 in element [1]. _currentBaseIndex chooses which set
 * Subscribe and Unsubscribe use and which element the EstimatedWeight setter writes to.
 * ChangeBaseIndex swaps sets by unsubscribing the old one before subscribing the new one, and
 * Callback decodes each incoming byte value into a property and raises change notifications.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Management
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class ManagementRelationsData : BaseModel
	{
		#region Constants
		private const int _RefreshInterval = 1000;
		#endregion

		#region Private member variables
		private readonly List<IDataElementAddress> _subscriptionAddresses;
		private double _estimatedWeight;
		private readonly IDataElement _estimatedWeightDataElement;
		/// <summary>
		/// Set by Callback when any count arrives; cleared once NumberOfChanged has been raised at
		/// the end of a batch.
		/// </summary>
		private bool _numberOfChanged;
		private readonly List<IDataElementAddress> _maleSubscriptionAddresses;
		private readonly List<IDataElementAddress> _femaleSubscriptionAddresses;
		/// <summary>
		/// 1 selects the male set, 2 the female set, and any other value the combined set.
		/// </summary>
		private int _currentBaseIndex;
		private readonly IDataElement _maleEstimatedWeightDataElement;
		private readonly IDataElement _femaleEstimatedWeightDataElement;
		/// <summary>
		/// Becomes true only after a subscribe call completes without throwing; ChangeBaseIndex
		/// reads it to decide whether it must resubscribe.
		/// </summary>
		private bool _subscribed;
		#endregion

		#region Delegates
		public delegate void NumberOfChangedEventhandler(object sender, EventArgs e);
		#endregion

		#region Events
		public event NumberOfChangedEventhandler NumberOfChanged;
		#endregion

		#region Constructor(s) and Destructor
		public ManagementRelationsData()
		{
			// Combined
			_subscriptionAddresses = new List<IDataElementAddress>(9)
			{
				House.FactoryWaterMeter.NumberOf,
				House.FactoryDumpscale.NumberOf,
				House.FactoryMechanicalScale.NumberOf,
				House.FactoryLoadCell.NumberOf,
				House.RelationShips.WaterFeedRelation,
				House.RelationShips.EstimatedWeight,
				House.RelationShips.EstimatedFeedConversions,
				House.RelationShips.MeasuredWeight,
				House.RelationShips.BirdWeigherInstalled,
			};

			// Built from WaterFeedRelation with element [1] given Index 1; the female variants
			// below use Index 2 in the same way.
			var waterFeedRelationMale = new DataElementAddress(House.RelationShips.WaterFeedRelation)
			{
				[1] =
				{
					Index = 1
				}
			};
			var totalFeedAmountMale = new DataElementAddress(House.RelationShips.EstimatedWeight)
			{
				[1] =
				{
					Index = 1
				}
			};
			var feedPerEggMale = new DataElementAddress(House.RelationShips.EstimatedFeedConversions)
			{
				[1] =
				{
					Index = 1
				}
			};

			_maleSubscriptionAddresses = new List<IDataElementAddress>(7)
			{
				House.FactoryWaterMeter.NumberOf,
				House.FactoryDumpscale.NumberOf,
				House.FactoryMechanicalScale.NumberOf,
				House.FactoryLoadCell.NumberOf,
				waterFeedRelationMale,
				totalFeedAmountMale,
				feedPerEggMale,
			};

			var waterFeedRelationFemale = new DataElementAddress(House.RelationShips.WaterFeedRelation)
			{
				[1] =
				{
					Index = 2
				}
			};
			var totalFeedAmountFemale = new DataElementAddress(House.RelationShips.EstimatedWeight)
			{
				[1] =
				{
					Index = 2
				}
			};
			var feedPerEggFemale = new DataElementAddress(House.RelationShips.EstimatedFeedConversions)
			{
				[1] =
				{
					Index = 2
				}
			};

			_femaleSubscriptionAddresses = new List<IDataElementAddress>(7)
			{
				House.FactoryWaterMeter.NumberOf,
				House.FactoryDumpscale.NumberOf,
				House.FactoryMechanicalScale.NumberOf,
				House.FactoryLoadCell.NumberOf,
				waterFeedRelationFemale,
				totalFeedAmountFemale,
				feedPerEggFemale,
			};

			// Write targets for EstimatedWeight. The male and female elements use the same address
			// objects that appear in their subscription lists.
			_estimatedWeightDataElement = new DataElement(new DataElementAddress(House.RelationShips.EstimatedWeight), null);
			_maleEstimatedWeightDataElement = new DataElement(totalFeedAmountMale, null);
			_femaleEstimatedWeightDataElement = new DataElement(totalFeedAmountFemale, null);
		}

		#endregion

		#region Public Properties
		public double WaterFeedRelation { get; private set; }
		public double EstimatedFeedConversion { get; private set; }
		public uint NbrOfDumpScales { get; private set; }
		public uint NbrOfMechanicalScales { get; private set; }
		public uint NbrOfLoadCells { get; private set; }
		public uint NbrOfWaterMeters { get; private set; }

		public double EstimatedWeight
		{
			get => _estimatedWeight;
			set
			{
				// Only a value that differs from the stored one is written to the device.
				if (Math.Abs(value - _estimatedWeight) < double.Epsilon)
					return;

				_estimatedWeight = value;
				IDataElement dataElement;
				switch (_currentBaseIndex)
				{
					case 1:
						dataElement = _maleEstimatedWeightDataElement;
						break;
					case 2:
						dataElement = _femaleEstimatedWeightDataElement;
						break;
					default:
						dataElement = _estimatedWeightDataElement;
						break;
				}

				// Sent in thousandths as four bytes; for example 2.345 becomes 2345, and Callback
				// divides by 1000 to read it back as 2.345.
				var val = (int)(value * 1000);
				dataElement.Value = BitConverter.GetBytes(val);
				App.CommunicationManager.SetDataElement(dataElement);
			}
		}

		public double MeasuredWeight { get; private set; }

		public bool BirdWeigherInstalled { get; private set; }

		public bool BirdWeigherNotInstalled => !BirdWeigherInstalled;

		public bool FeedSeparateBySexes { get; private set; }

		#endregion

		#region Async Methods
		public override async Task Subscribe()
		{
			try
			{
				// On CT2 the separate-sexes flag is subscribed as well, and BirdWeigherInstalled
				// is forced to false. Otherwise the index returns to 0, so a non-CT2 program
				// always subscribes the combined set.
				if (IsCT2)
				{
					await App.CommunicationManager.Subscribe(CT2House.FeedManagement.SeparateSexes, Callback);

					if (BirdWeigherInstalled)
					{
						BirdWeigherInstalled = false;
						OnPropertyChanged("BirdWeigherNotInstalled");
					}
				}
				else
				{
					_currentBaseIndex = 0;
				}

				// These counts are reset before every subscribe and refilled when the callbacks
				// arrive, which may be while the subscribe call is still awaited.
				NbrOfMechanicalScales = 0;
				NbrOfLoadCells = 0;

				// The chosen list must be the one Unsubscribe later releases, which holds only
				// while _currentBaseIndex stays unchanged between the two calls.
				switch (_currentBaseIndex)
				{
					case 1:
						await App.CommunicationManager.Subscribe(_maleSubscriptionAddresses, Callback);
						break;
					case 2:
						await App.CommunicationManager.Subscribe(_femaleSubscriptionAddresses, Callback);
						break;
					default:
						await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
						break;
				}

				// Not reached when a subscribe call throws; the exception is swallowed and
				// _subscribed keeps its earlier value.
				_subscribed = true;
			}
			catch (Exception)
			{
				// ignored
			}
		}

		public override async Task Unsubscribe()
		{
			try
			{
				if (IsCT2)
					await App.CommunicationManager.Unsubscribe(CT2House.FeedManagement.SeparateSexes, Callback);

				// Uses the current index, so it releases the set Subscribe chose only if the index
				// has not changed in between.
				switch (_currentBaseIndex)
				{
					case 1:
						await App.CommunicationManager.Unsubscribe(_maleSubscriptionAddresses, Callback);
						break;
					case 2:
						await App.CommunicationManager.Unsubscribe(_femaleSubscriptionAddresses, Callback);
						break;
					default:
						await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
						break;
				}

				_subscribed = false;
			}
			catch (Exception)
			{
				// ignored
			}
		}
		#endregion

		#region Protected Methods
		protected override void OnProgramTypeUpdated(bool programTypeChanged)
		{
			// Separating by sex applies only to CT2 breeder programs. In every other case the
			// model returns to the combined set. The returned task is not awaited, so the switch
			// may still be running when the notification below is raised.
			if (!IsCT2 || !IsBreeder)
			{
				ChangeBaseIndex(0).ConfigureAwait(false);
				FeedSeparateBySexes = false;
			}

			OnPropertyChanged("FeedSeparateBySexes");
			base.OnProgramTypeUpdated(programTypeChanged);
		}

		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			try
			{
				// Values that are null or empty, or that fail CheckHouseAddressing, are skipped,
				// but the end-of-batch check below still runs.
				if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
				{
					// The count chain and the relation chain are separate, so one element is
					// tested against both chains.
					if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryWaterMeter.NumberOf, false))
					{
						NbrOfWaterMeters = BitConverter.ToUInt32(dataElement.Value, 0);
						_numberOfChanged = true;
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryDumpscale.NumberOf, false))
					{
						NbrOfDumpScales = BitConverter.ToUInt32(dataElement.Value, 0);
						_numberOfChanged = true;
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryMechanicalScale.NumberOf, false))
					{
						NbrOfMechanicalScales = BitConverter.ToUInt32(dataElement.Value, 0);
						_numberOfChanged = true;
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryLoadCell.NumberOf, false))
					{
						NbrOfLoadCells = BitConverter.ToUInt32(dataElement.Value, 0);
						_numberOfChanged = true;
					}

					// Relation values are matched on their base address, so the combined, Index 1
					// and Index 2 variants all land here. For example, a raw 185 gives a
					// WaterFeedRelation of 1.85.
					if (DataElementAddress.IsBaseEqual(dataElement.Address, House.RelationShips.WaterFeedRelation))
					{
						WaterFeedRelation = BitConverter.ToUInt32(dataElement.Value, 0) / 100.0;
						OnPropertyChanged("WaterFeedRelation");
					}
					else if (DataElementAddress.IsBaseEqual(dataElement.Address, House.RelationShips.EstimatedWeight))
					{
						// Writes the backing field directly, so a value read from the device is
						// not sent back through the setter.
						_estimatedWeight = BitConverter.ToUInt32(dataElement.Value, 0) / 1000.0;
						OnPropertyChanged("EstimatedWeight");
					}
					else if (DataElementAddress.IsBaseEqual(dataElement.Address, House.RelationShips.EstimatedFeedConversions))
					{
						EstimatedFeedConversion = BitConverter.ToUInt32(dataElement.Value, 0) / 1000.0;
						OnPropertyChanged("EstimatedFeedConversion");
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, House.RelationShips.MeasuredWeight, false))
					{
						MeasuredWeight = UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
						OnPropertyChanged("MeasuredWeight");
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, House.RelationShips.BirdWeigherInstalled, false))
					{
						BirdWeigherInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
						OnPropertyChanged("BirdWeigherNotInstalled");
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes, false))
					{
						FeedSeparateBySexes = BitConverter.ToBoolean(dataElement.Value, 0);

						// When sexes are no longer fed separately, the model drops back to the
						// combined set; this call is not awaited either.
						if (!FeedSeparateBySexes)
						{
							ChangeBaseIndex(0).ConfigureAwait(false);
						}

						OnPropertyChanged("FeedSeparateBySexes");
					}
				}

				// Raises NumberOfChanged only on the call that carries the last flag, so one batch
				// that changes several counts fires a single event.
				if (last && _numberOfChanged)
				{
					OnNumberOfChanged(EventArgs.Empty);
					_numberOfChanged = false;
				}
			}
			catch (Exception) { }
		}
		#endregion

		#region Protected Event Methods
		protected virtual void OnNumberOfChanged(EventArgs e)
		{
			NumberOfChanged?.Invoke(this, e);
		}
		#endregion
		#region Public Methods
		public async Task ChangeBaseIndex(int index)
		{
			// Returns early when the index is unchanged, which avoids a needless unsubscribe and
			// resubscribe.
			if (index == _currentBaseIndex)
				return;

			if (_subscribed)
			{
				// Unsubscribing before the index changes releases the set that is actually
				// subscribed. Subscribe then picks the new set, except on non-CT2, where it resets
				// the index to 0.
				await Unsubscribe();
				_currentBaseIndex = index;
				await Subscribe();
			}
			else
			{
				// While not subscribed, only the index is stored; the next Subscribe will use it.
				_currentBaseIndex = index;
			}
		}
		#endregion
	}
}
