/*
 * Keeps the detailed fill-clock schedule for a CT2 controller and decides whether the fill preset
 * reset is shown. The constructor sets 24 as the event maximum and builds ranges for event start
 * times, event run times and the gender bytes of dump scales and mechanical scales. SetAddresses
 * adds the reset and preset addresses keyed by PresetIndex, along with the count addresses. After
 * Subscribe, Callback records the scale counts and the gender byte of each scale. When the last
 * element of a batch arrives, it runs SetFillControlStatus and then Sort. Unsubscribe clears this
 * scale state whatever the base does.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Xamarin.Forms;
using static Valroza.CT3.UI.Application.Model.Addresses;
using BitConverter = System.BitConverter;

namespace API.Mobile.CT3.Model.Clocks
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class FillClockDetailsCT2Data : ClockDetailsDataBase
	{
		#region Data Elements and Addresses

		private DataElementAddress _timeStartDataElement;
		private IDataElementAddress _timeStartEndAddress;

		private DataElementAddress _timeRunForDataElement;
		private IDataElementAddress _timeRunForEndAddress;

		private DataElementAddress _dumpScaleDataElement;
		private IDataElementAddress _dumpScaleEndAddress;

		private DataElementAddress _mechScaleDataElement;
		private IDataElementAddress _mechScaleEndAddress;

		#endregion

		/// <summary>
		/// These scale counts come from the factory NumberOf addresses in Callback and are reset to
		/// 0 in Unsubscribe.
		/// </summary>
		private int _dumpScaleCount;
		private int _mechScaleCount;

		public bool SeparateSexes { get; set; }

		/// <summary>
		/// Holds one gender byte per scale, stored at the scale's position-1 index, with any gaps
		/// filled with 0.
		/// </summary>
		private List<byte> _dumpScaleInfo = new System.Collections.Generic.List<byte>();
		private List<byte> _mechScaleInfo = new System.Collections.Generic.List<byte>();

		/// <summary>
		/// Clock 0 maps to preset 2 when the sexes are not separated; otherwise the clock index is
		/// used. For example, ClockIndex 0 with SeparateSexes false gives 2, and ClockIndex 1 gives
		/// 1.
		/// </summary>
		public ushort PresetIndex
		{
			get
			{
				if (ClockIndex == 0 && !SeparateSexes)
					return 2;
				else
					return ClockIndex;
			}
		}

		public FillClockDetailsCT2Data()
			: base(CT2House.FeederFillClock.Root, CT2House.FeederFillClock.Bendpoint.Event.Root)
		{
			MaxNbrOfEvents = 24;

			#region Housekeeping Addressing

			// The clock count is read from a House factory address, while the other addresses here
			// use CT2House.
			NbrOfThisClockAddress = new DataElementAddress(House.FactoryFeederFillClock.NumberOf);

			MaxNbrOfEventsAddress = new DataElementAddress(CT2House.FeederFillClock.Bendpoint.MaxNumberOfEvents);

			#endregion

			#region Event Addressing

			_timeStartDataElement = new DataElementAddress(CT2House.FeederFillClock.Bendpoint.Event.TimeStart);
			_timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_timeStartDataElement, 3);

			_timeRunForDataElement = new DataElementAddress(CT2House.FeederFillClock.Bendpoint.Event.TimeRunFor);
			_timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);
			#endregion
			#region On Off Chart
			_dumpScaleDataElement = new DataElementAddress(CT2House.DumpScale.Gender);
			_dumpScaleEndAddress = DataElementAddress.CreateRangeEndAddress(_dumpScaleDataElement, 1);

			_mechScaleDataElement = new DataElementAddress(CT2House.MechanicalScale.Gender);
			_mechScaleEndAddress = DataElementAddress.CreateRangeEndAddress(_mechScaleDataElement, 1);
			#endregion
			// The event and scale ranges SubscribeRanges uses.
			_ranges = new List<IDataElementRange>
			{
				new DataElementRange(_timeStartDataElement, _timeStartEndAddress),
				new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress),
				new DataElementRange(_dumpScaleDataElement, _dumpScaleEndAddress),
				new DataElementRange(_mechScaleDataElement, _mechScaleEndAddress)
			};
		}

		public override void SetWeek1()
		{
		}

		public override void SetWeek2()
		{
		}

		protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
		{
			return new FillClockDetailsCT2DataItem(dataItemBaseAddress);
		}


		public override void SetAddresses()
		{
			base.SetAddresses();

			#region Reset
			ResetPresetAddress = new DataElementAddress(House.FeederFillClock.ResetThePreset);
			// PresetIndex is read when SetAddresses runs, so if SeparateSexes or ClockIndex
			// changes afterwards, these addresses are only updated by calling SetAddresses again.
			ResetPresetAddress[1].Index = PresetIndex;
			#endregion

			#region Preset
			PresetAddress = new DataElementAddress(CT2House.FeederFillClock.Preset);
			PresetAddress[1].Index = PresetIndex;
			#endregion

			_subscriptionAddresses = new List<IDataElementAddress>
			{
				MaxNbrOfEventsAddress,
				NbrOfEventsDataElement.Address,
				CurveActiveDataElement.Address,
				PresetAddress,
				NbrOfThisClockAddress,
				Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryDumpscale.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryMechanicalScale.NumberOf
			};
		}

		public override async System.Threading.Tasks.Task Subscribe()
		{
			try
			{
				// On CT3 this CT2 clock only raises OnClockDataChanged and skips subscribing.
				if (IsCT3)
				{
					OnClockDataChanged(EventArgs.Empty);
					return;
				}

				await base.Subscribe().ConfigureAwait(false);
				// After the base subscription, DataItemBaseAddress takes ClockIndex at position 1
				// and the items are rebuilt. Any failure here is swallowed by the empty catch
				// below.
				DataItemBaseAddress[1].Index = ClockIndex;
				UpdateDataItems();

			}
			catch { }
		}


		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
			{
				if (dataElement.Address.AreEqual(NbrOfThisClockAddress, false))
				{
					var val = BitConverter.ToUInt32(dataElement.Value, 0);

					// If this clock is marked as deleted.
					if (val == 0)
					{
						ClockDataHasChanged();
					}
				}
				else if (dataElement.Address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.CT2House.FeedManagement.SeparateSexes, false))
				{
					// A value that differs from SeparateSexes only triggers ClockDataHasChanged;
					// the property itself is not set here.
					if (BitConverter.ToBoolean(dataElement.Value, 0) != SeparateSexes)
					{
						ClockDataHasChanged();
					}
				}
				else if (dataElement.Address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryDumpscale.NumberOf, false))
				{
					_dumpScaleCount = BitConverter.ToInt32(dataElement.Value, 0);
				}
				else if (dataElement.Address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryMechanicalScale.NumberOf, false))
				{
					_mechScaleCount = BitConverter.ToInt32(dataElement.Value, 0);
				}
				else if (dataElement.Address.IsBaseEqual(_dumpScaleDataElement))
				{
					// Value[0] is stored at the scale's index, padding with zeros as needed. For
					// example, an empty list given index 2 and value 1 becomes [0,0,1]; a later
					// index 1 with value 2 makes it [0,2,1].
					var index = dataElement.Address[1].Index;
					var info = dataElement.Value[0];

					if (index < _dumpScaleInfo.Count)
					{
						_dumpScaleInfo[index] = info;
					}
					else
					{
						while (_dumpScaleInfo.Count < index)
							_dumpScaleInfo.Add(0);
						_dumpScaleInfo.Add(info);
					}
				}
				else if (dataElement.Address.IsBaseEqual(_mechScaleDataElement))
				{
					var index = dataElement.Address[1].Index;
					var info = dataElement.Value[0];

					if (index < _mechScaleInfo.Count)
					{
						_mechScaleInfo[index] = info;
					}
					else
					{
						while (_mechScaleInfo.Count < index)
							_mechScaleInfo.Add(0);
						_mechScaleInfo.Add(info);
					}
				}
				else
					base.Callback(dataElement, first, last);
			}
			// This runs whenever last is true, even if the element itself was dropped above, so
			// the visibility check and the sort always follow the end of a batch.
			if (last)
			{
				SetFillControlStatus();
				Sort();
			}
		}

		public override void SetFillControlStatus()
		{
			// With no dump scale and no mechanical scale, the reset stays hidden.
			if(_dumpScaleCount < 1 && _mechScaleCount < 1)
				FillResetPresetVisible = false;
			else
			{
				if (!SeparateSexes)
					FillResetPresetVisible = true;
				else
				{
					// The gender byte to look for is 2 minus the clock index: clock 0 gives 2 and
					// clock 1 gives 1.
					var gender = (byte)(2 - ClockIndex);

					// IndexOf finds the first scale with that gender, and a match only counts if
					// it lies below the reported scale count. For example, with a count of 1 and
					// dump info [0,2], gender 2 is found at index 1, which fails the check, so the
					// mechanical scales are tried next.
					var dsIndex = _dumpScaleInfo.IndexOf(gender);
					var msIndex = _mechScaleInfo.IndexOf(gender);

					if (dsIndex > -1 && dsIndex < _dumpScaleCount)
						FillResetPresetVisible = true;
					else if (msIndex > -1 && msIndex < _mechScaleCount)
						FillResetPresetVisible = true;
					else
						FillResetPresetVisible = false;

				}
			}
		}

		public override void Sort()
		{
			var validEvents = new ObservableCollection<ClockDetailsDataItemBase>();
			// Nothing is shown until as many items exist as NbrOfEvents. With fewer, the sort
			// and the chart are skipped.
			if (EventsDataItems.Count >= NbrOfEvents.GetValue())
			{
				for (var i = 0; i < NbrOfEvents.GetValue(); i++)
				{
					// The first NbrOfEvents items are numbered from 1 in list order, and any extra
					// items are left out. For example, 5 items with NbrOfEvents 3 yield three
					// items numbered 1 to 3.
					EventsDataItems[i].Index = (i + 1);
					validEvents.Add(EventsDataItems[i]);
				}

				// The chart update is posted to the main thread with its own copy of the list; if
				// the chart is disposed before it runs, the resulting ObjectDisposedException is
				// swallowed.
				Device.BeginInvokeOnMainThread(() =>
				{
					try
					{
						_onOffChart.SetCT2OnOffData(new System.Collections.Generic.List<ClockDetailsDataItemBase>(validEvents), useRuntime: true);
					}
					catch (ObjectDisposedException) { }
				});

				// This assignment happens at once, possibly before the posted chart update has
				// run.
				SortedEventsDataItems = validEvents;
			}
		}

		public override async Task Unsubscribe()
		{
			try
			{
				await base.Unsubscribe().ConfigureAwait(false);
			}
			catch(Exception)
			{
				
			}
			finally
			{
				// The finally block resets the counts and gender lists even if the base
				// Unsubscribe throws, so the next subscription starts from empty scale state.
				_dumpScaleCount = 0;
				_mechScaleCount = 0;
				_dumpScaleInfo.Clear();
				_mechScaleInfo.Clear();
			}
		}
	}
}
