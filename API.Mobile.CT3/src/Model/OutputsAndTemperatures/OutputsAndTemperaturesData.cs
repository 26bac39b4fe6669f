/*
 * Keeps a house's output and temperature items in step with values pushed by the FACP client, and
 * exposes them to the page sorted by on-temperature. Subscribe resets all state, creates the fixed
 * items, and subscribes the count addresses and the fixed addresses, all routed to Callback. When
 * a count arrives, OnCounterChanged calls UpdateList to create or drop entries in
 * _outputDictionary and subscribes the per-output address ranges. Callback then hands each value
 * to the entry it belongs to. An entry joins UnsortedOutputEntries when it becomes assigned (on
 * CT2, whenever it is updated) and leaves when it stops being assigned. After the element marked
 * last, RefreshOutputEntries re-sorts into OutputEntries if needed and LastItemReceived fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
	/// <summary>
	/// Data for outputs and temperature page
	/// </summary>
	public class OutputsAndTemperaturesData : BaseModel, IOutputsAndTemperaturesDataItemLinks, INotifyCollectionChanged
	{
		/// <summary>
		/// Raised through OnOnTemperatureChanged each time OnTempChanged is set to true.
		/// </summary>
		public delegate void OnTemperatureChangedHandler(object sender, EventArgs e);
		public event OnTemperatureChangedHandler OnTemperatureChanged;

		/// <summary>
		/// Raised on this object, not on OutputEntries, always with a Reset action: by Subscribe
		/// after the lists are cleared and by Sort after a new sorted collection is assigned.
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// Raised at the end of Callback for each element flagged last, after RefreshOutputEntries
		/// has run, so listeners see the freshly sorted OutputEntries.
		/// </summary>
		public event EventHandler LastItemReceived;
		/// <summary>
		/// Number of leading address levels hashed into _outputDictionary keys for most entries.
		/// Max variable-speed entries use one level more, so Callback must look them up with
		/// BaseAddressLength + 1.
		/// </summary>
		private const int BaseAddressLength = 2;

		private const int RefreshInterval = 1000;

		/// <summary>
		/// One count address per output kind. Their values reach OnCounterChanged and decide how
		/// many entries of each kind exist. Built once in the constructor and reused by every
		/// Subscribe and Unsubscribe.
		/// </summary>
		private readonly List<IDataElementAddress> _listCountSubscription = new List<IDataElementAddress>();
		/// <summary>
		/// Single addresses for the fixed items and the alternate min-vent flag. Callback handles
		/// them in its later branches, not through the dictionary.
		/// </summary>
		private readonly List<IDataElementAddress> _listFixedDataSubscription = new List<IDataElementAddress>();
		private readonly List<IDataElementRange> _subscribeElementRanges = new List<IDataElementRange>();
		/// <summary>
		/// Every per-output entry created by UpdateList, keyed by the int hash of its base address
		/// over baseLength levels. Callback finds an entry by hashing the incoming address the same
		/// way. Entries sit here from creation on, while UnsortedOutputEntries holds only those
		/// currently shown.
		/// </summary>
		private Dictionary<int, OutputsAndTemperaturesDataItemBase> _outputDictionary;

		/// <summary>
		/// Counts last read from the count addresses. UpdateList compares each new count with these
		/// to decide whether to add or drop entries, so ClearLineStatuses zeroes them before a new
		/// subscribe.
		/// </summary>
		private uint _numberOfCool, _numberOfCoolpad, _numberOfTunnelFan, _numberOfStirFan, _numberOfExhaustFan, _numberOfSprinkler, _numberOfVarFanMax, _numberOfVarFanMin, _numberOfHeater, _numberOfSecondSP, _numberOfCeilingInlets, _numberOfCombinedInlets, _numberOfSpareTemperatures, _numberOfMainCurtains;

		/// <summary>
		/// The last second static pressure item made by its factory; each factory call overwrites
		/// it. Its Visible flag decides whether it is in UnsortedOutputEntries.
		/// </summary>
		private OutputsAndTemperaturesSecondStatPressureDataItem _staticPressure;
		private List<IDataElementAddress> _removeAddressesList;
		private List<OutputsAndTemperaturesDataItemBase> _removeList;
		private Comparison<OutputsAndTemperaturesDataItemBase> _comparison;
		/// <summary>
		/// Fixed items, recreated on every Subscribe. They are not in _outputDictionary and receive
		/// their values through Callback's final else branch.
		/// </summary>
		private OutputsAndTemperaturesSetTemperatureDataItem _setTemperatureDataItem;
		/// <summary>
		/// Min entries are appended as they become assigned. Max entries live in four slots indexed
		/// by the entry's Index.
		/// </summary>
		private List<OutputsAndTemperaturesDataItemBase> _minVariableSpeedEntries;
		private List<OutputsAndTemperaturesDataItemBase> _maxVariableSpeedEntries;
		private OutputsAndTemperaturesNaturalModeDataItem _naturalModeDataItem;
		private OutputsAndTemperaturesTunnelModeDataItem _tunnelModeDataItem;
		private OutputsAndTemperaturesMainCurtainRangeDataItem _mainCurtainRangeDataItem;
		private OutputsAndTemperaturesAtticAirDataItem _atticAirDataItem;
		private OutputsAndTemperaturesSpareTempDataItem _spareTempDataItem;
		/// <summary>
		/// Installed flags read from the ventilation-mode and count addresses. They decide which
		/// fixed items are in UnsortedOutputEntries.
		/// </summary>
		private bool _tunnelInstalled;
		private bool _naturalInstalled;
		private bool _ceilingInletInstalled;
		private bool _combinedInletInstalled;
		private bool _spareTemperatureInstalled;
		private bool _mainCurtainInstalled;
		/// <summary>
		/// Set once a kind's per-output ranges are subscribed. They stop that kind from adding to
		/// _updatesNeeded again; ClearLineStatuses resets them.
		/// </summary>
		private bool _subscribedCool;
		private bool _subscribedCoolpad;
		private bool _subscribedSprinkler;
		private bool _subscribedTunnelFan;
		private bool _subscribedStirFan;
		private bool _subscribedExhaustFan;
		private bool _subscribedVarFanMin;
		private bool _subscribedVarFanMax;
		private bool _subscribedHeater;
		/// <summary>
		/// Last Alternate_MV_Fans value, pushed to every entry when it arrives.
		/// </summary>
		private bool _alternateMinVent;
		private bool _onTempChanged;
		/// <summary>
		/// UnsortedOutputEntries.Count at the last sort. RefreshOutputEntries compares against it
		/// to notice additions or removals.
		/// </summary>
		private int _previousCount;
		/// <summary>
		/// _updatesDone counts entry updates handled in Callback. _updatesNeeded adds, for each
		/// kind when it is first counted, outputs times a per-mode multiplier. ClearLineStatuses
		/// zeroes both.
		/// </summary>
		private int _updatesDone;
		private int _updatesNeeded;
		/// <summary>
		/// Entries meant to be shown, in the order they joined. Sort copies them, ordered, into
		/// OutputEntries.
		/// </summary>
		private List<OutputsAndTemperaturesDataItemBase> _unsortedOutputEntries;
		private ObservableCollection<OutputsAndTemperaturesDataItemBase> _outputEntries;

		/// <summary>
		/// Constructor
		/// </summary>
		public OutputsAndTemperaturesData()
		{

			// Both lists exist before any subscription, so Subscribe and Callback can clear and
			// add to them without null checks.
			UnsortedOutputEntries = new List<OutputsAndTemperaturesDataItemBase>();
			OutputEntries = new ObservableCollection<OutputsAndTemperaturesDataItemBase>();
				
			// Helper collections are created once here; Subscribe only clears them.
			_outputDictionary = new Dictionary<int, OutputsAndTemperaturesDataItemBase>();
			_removeAddressesList = new List<IDataElementAddress>();
			_removeList = new List<OutputsAndTemperaturesDataItemBase>();

			// The min list starts empty and grows in Callback as min entries become assigned.
			_minVariableSpeedEntries = new List<OutputsAndTemperaturesDataItemBase>();
			_maxVariableSpeedEntries = new List<OutputsAndTemperaturesDataItemBase>();

			// These are fixed slots 0–3 for max variable-speed entries, filled and cleared by
			// index in Callback and emptied by Subscribe, so a house does not keep the last
			// house's entries. Min entries, by contrast, are appended to an empty list.
			for (int i = 0; i < 4; i++)
			{
				_maxVariableSpeedEntries.Add(null);
			}

			// The set point and the ventilation mode temperature come first. The remaining fixed
			// addresses are appended after the count list below.
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SetpointTemperature.Setpoint);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TempValue);

			// OnCounterChanged matches each of these count addresses by full address to choose its
			// branch.
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCool.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCoolpad.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryTunnelFan.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryStirFan.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryExhaustFan.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryVariableFan.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHeater.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySP.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCeilingInlet.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCombinedInlet.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySpareTempOutput.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryMainCurtain.NumberOf);
			_listCountSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySprinkler.NumberOf);

			// Tunnel mode addresses. The Installed value makes Callback add or remove the tunnel
			// mode item and pass the flag on.
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.TempOn);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.TempOff);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.AverageTemp.TempValue);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.Allowed);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.LockInTunnel);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.Installed);

			// Natural mode addresses. Its Installed value also gates the main curtain range item.
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.TempOn);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.AverageTemp.TempValue);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.Allowed);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.Installed);

			// Second static pressure selection values. The per-output second SP entries come from
			// the FactorySP count instead.
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SPSelect.TempOn);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SPSelect.TempOff);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SPSelect.AverageTemp.TempValue);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SPSelect.SecondSPEnabled);

			// Attic control values, plus the alternate min-vent flag that Callback pushes to all
			// entries.
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AtticControl.TempOn);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AtticControl.TempOff);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AtticControl.AverageTemp.TempValue);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AtticControl.Description);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.Alternate_MV_Fans);

			// Spare temperature values. Its status and relay may change OutputAssigned, which
			// Callback rechecks after each update.
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempOutput.TempOn);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempOutput.TempOff);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempOutput.Relay);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempOutput.AverageTemp.TempValue);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempOutput.Status);

			// Main curtain temperatures, handled by the main curtain range item.
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.MainCurtain.TempOn);
			_listFixedDataSubscription.Add(Valroza.CT3.UI.Application.Model.Addresses.House.MainCurtain.TempOff);

		}


		/// <summary>
		/// Subscribe to data items
		/// </summary>
		public override async Task Subscribe()
		{
			// Any exception, including a dropped connection part way through, is swallowed. State
			// is left wherever it had reached.
			try
			{
				// Without a connected client nothing happens, and state from any earlier subscribe
				// stays as it was.
				if (App.FACPClient?.IsConnected ?? false)
				{
					// Clear old values and temperature items
					await Device.InvokeOnMainThreadAsync(() => { OutputEntries.Clear(); });
					// The max list keeps its four slots and only has them nulled, because Callback
					// writes to it by index.
					UnsortedOutputEntries.Clear();
					_minVariableSpeedEntries.Clear();
					for (int i = 0; i < _maxVariableSpeedEntries.Count; i++)
					{
						_maxVariableSpeedEntries[i] = null;
					}

					// Tells this object's CollectionChanged listeners that the list was reset
					// before new data starts arriving.
					this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));


					// Emptying the dictionary and zeroing the counts together makes the first
					// count values take UpdateList's add path and rebuild every entry.
					this._outputDictionary.Clear();
					// Clear "on" status booleans, as counter subscription will return new values for them.
					this.ClearLineStatuses();

					// The fixed items are created before subscribing because Callback uses them as
					// soon as values arrive. UpdateSpareTemperatureVisibility and the
					// tunnel-installed branch read them without a null check. Only the set
					// temperature item is listed straight away; the others wait for their
					// installed flags.
					this._setTemperatureDataItem = new OutputsAndTemperaturesSetTemperatureDataItem(this, Valroza.CT3.UI.Application.Model.Addresses.House.SetpointTemperature.Setpoint);
					UnsortedOutputEntries.Add(this._setTemperatureDataItem);

					this._naturalModeDataItem = new OutputsAndTemperaturesNaturalModeDataItem(this, Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.TempOn, IsCT2);

					this._tunnelModeDataItem = new OutputsAndTemperaturesTunnelModeDataItem(this, Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.TempOn, IsCT2);

					this._atticAirDataItem = new OutputsAndTemperaturesAtticAirDataItem(this, Valroza.CT3.UI.Application.Model.Addresses.House.AtticControl.TempOn, IsCT2);

					this._spareTempDataItem = new OutputsAndTemperaturesSpareTempDataItem(this, Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempOutput.TempOn, IsCT2);

					this._mainCurtainRangeDataItem = new OutputsAndTemperaturesMainCurtainRangeDataItem(this, Valroza.CT3.UI.Application.Model.Addresses.House.MainCurtain.TempOn);

					// Subscribe
					await App.CommunicationManager.Subscribe(this._listCountSubscription, Callback);
					await App.CommunicationManager.Subscribe(this._listFixedDataSubscription, Callback);
				}
			} catch (Exception)
			{
			}
		}

		/// <summary>
		/// Clear the "is on" status of all Lines.
		/// </summary>
		private void ClearLineStatuses()
		{
			// Clearing these flags makes the next counts subscribe their ranges again and add to
			// _updatesNeeded afresh.
			this._subscribedCool = false;
			this._subscribedCoolpad = false;
			this._subscribedSprinkler = false;
			this._subscribedTunnelFan = false;
			this._subscribedStirFan = false;
			this._subscribedExhaustFan = false;
			this._subscribedVarFanMax = false;
			this._subscribedVarFanMin = false;
			this._subscribedHeater = false;


			// Counts go back to zero, so every following count is treated as growth and recreates
			// entries from index 0.
			this._numberOfCool = 0;
			this._numberOfCoolpad = 0;
			this._numberOfSprinkler = 0;
			this._numberOfTunnelFan = 0;
			this._numberOfStirFan = 0;
			this._numberOfExhaustFan = 0;
			this._numberOfVarFanMax = 0;
			this._numberOfVarFanMin = 0;
			this._numberOfHeater = 0;
			this._numberOfSecondSP = 0;
			this._numberOfCeilingInlets = 0;
			this._numberOfCombinedInlets = 0;
			this._numberOfMainCurtains = 0;
			this._tunnelInstalled = false;
			this._naturalInstalled = false;
			this._mainCurtainInstalled = false;
			this._ceilingInletInstalled = false;
			this._combinedInletInstalled = false;
			// The static pressure item is dropped. Its factory sets it again when a FactorySP
			// count creates entries.
			this._staticPressure = null;
			this._updatesDone = 0;
			this._updatesNeeded = 0;
			this._onTempChanged = false;
		}

		/// <summary>
		/// Unsubscribe data items
		/// </summary>
		public override async Task Unsubscribe()
		{
			// Exceptions are swallowed here as well.
			try
			{
				if (App.FACPClient?.IsConnected ?? false)
				{
					// Unsubscribe
					await App.CommunicationManager.Unsubscribe(this._listCountSubscription, Callback);
					await App.CommunicationManager.Unsubscribe(this._listFixedDataSubscription, Callback);

					// These are the ranges OnCounterChanged may have subscribed. Cool, sprinkler
					// and coolpad relays use the multi-relay form, matching how they were
					// subscribed.
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.TempOn);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.TempOff);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.AverageTemp.TempValue);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Status);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Description);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.TimerLink);
					this.UnsubscribeOnAddressRangeMultiRelay(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Relay);

					// Sprinkler and coolpad ranges sit under their water timer addresses, as in
					// OnCounterChanged.
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.SprinklerWaterTimer.TempOn);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.SprinklerWaterTimer.TempOff);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.SprinklerWaterTimer.AverageTemp.TempValue);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.Status);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.Description);
					this.UnsubscribeOnAddressRangeMultiRelay(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.Relay);

					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer.TempOn);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer.TempOff);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer.AverageTemp.TempValue);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.Status);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.Description);
					this.UnsubscribeOnAddressRangeMultiRelay(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.Relay);

					// Tunnel, stir and exhaust fan relays were subscribed with the single-level
					// range, so they are removed the same way.
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.TempOn);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.TempOff);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.AverageTemp.TempValue);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.Status);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.Description);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.TimerLink);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.AllowedVentilationModes);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.Relay);

					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.TempOn);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.TempOff);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.AverageTemp.TempValue);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.Status);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.Description);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.TimerLink);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.Relay);

					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.TempOn);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.TempOff);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.AverageTemp.TempValue);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.Status);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.Description);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.TimerLink);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.AllowedVentilationModes);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.Relay);

					// Variable fan ranges cover both the min and the max entries.
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMax);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMin);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.Control_Temp);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TimerLink);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.AnOut);

					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.TempOn);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.TempOff);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.AverageTemp.TempValue);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.Status);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.Description);
					this.UnsubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.Relay);

					// Clear any left
					this.UnsortedOutputEntries.Clear();
					await Device.InvokeOnMainThreadAsync(() => { OutputEntries.Clear(); });
					this._outputDictionary.Clear();
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// On counter data reveived
		/// </summary>
		/// <param name="dataElement">Data received</param>
		private void OnCounterChanged(IDataElement dataElement)
		{
			// Any exception ends handling of this count silently.
			try
			{
				if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySP.NumberOf, dataElement.Address, false))
				{
					// Second SP entries come from a factory that also stores the newest one in
					// _staticPressure, which UpdateStaticPressureVisibility shows or hides. No
					// per-output ranges are subscribed for them here.
					_numberOfSecondSP = UpdateList<OutputsAndTemperaturesSecondStatPressureDataItem>(_numberOfSecondSP, Valroza.CT3.UI.Application.Model.Addresses.House.SPSelect.TempOn, dataElement, OutputsAndTemperaturesSecondSPDataItemFactory);
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySpareTempOutput.NumberOf, dataElement.Address, false))
				{
					// Spare temperature is a single item, so its count only sets the installed
					// flag. A value shorter than four bytes makes ToUInt32 throw, and the catch
					// skips the branch.
					_numberOfSpareTemperatures = BitConverter.ToUInt32(dataElement.Value, 0);
					_spareTemperatureInstalled = _numberOfSpareTemperatures != 0;
					this.UpdateSpareTemperatureVisibility();
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryMainCurtain.NumberOf, dataElement.Address, false))
				{
					// The main curtain range item needs both a main curtain and natural mode. The
					// natural-installed branch in Callback applies the same rule from the other
					// side.
					_numberOfMainCurtains = BitConverter.ToUInt32(dataElement.Value, 0);
					_mainCurtainInstalled = _numberOfMainCurtains != 0;
					if (_mainCurtainInstalled && _naturalInstalled)
					{
						if (!UnsortedOutputEntries.Contains(_mainCurtainRangeDataItem))
						{
							UnsortedOutputEntries.Add(_mainCurtainRangeDataItem);
						}
					}
					else
					{
						if (UnsortedOutputEntries.Contains(_mainCurtainRangeDataItem))
						{
							UnsortedOutputEntries.Remove(_mainCurtainRangeDataItem);
						}
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCeilingInlet.NumberOf, dataElement.Address, false))
				{
					// Attic air is shown while either inlet kind is installed. If combined inlets
					// are already installed, this count cannot change that outcome, so the update
					// is skipped.
					_numberOfCeilingInlets = BitConverter.ToUInt32(dataElement.Value, 0);
					_ceilingInletInstalled = _numberOfCeilingInlets != 0;
					if (!_combinedInletInstalled)
					{
						this.UpdateAtticAirVisibility();
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCombinedInlet.NumberOf, dataElement.Address, false))
				{
					// Mirror of the ceiling inlet branch, with the two kinds swapped.
					_numberOfCombinedInlets = BitConverter.ToUInt32(dataElement.Value, 0);
					_combinedInletInstalled = _numberOfCombinedInlets != 0;
					if (!_ceilingInletInstalled)
					{
						this.UpdateAtticAirVisibility();
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCoolpad.NumberOf, dataElement.Address, false))
				{

					// Coolpads subscribe their ranges on the first count after Subscribe, even a
					// count of zero, because _subscribedCoolpad is set whatever the count. Later
					// counts only add or drop entries.
					this._numberOfCoolpad = this.UpdateList<OutputsAndTemperaturesCoolPadDataItem>(_numberOfCoolpad, Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer.TempOn, dataElement, OutputsAndTemperaturesCoolpadDataItemFactory);
					// Set number of updates if needed
					if (!_subscribedCoolpad)
					{
						// The multiplier matches the number of ranges subscribed below for each
						// mode: six on CT3, two otherwise. For example, 3 coolpads on CT3 add 18.
						_updatesNeeded += (int)_numberOfCoolpad * (IsCT3 ? 6 : 2);
					}
					if (!this._subscribedCoolpad)
					{
						// On CT3, average temperature, status, relays and description are
						// subscribed as well. Other modes get only the on and off temperatures.
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer.AverageTemp.TempValue);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.Status);
							this.SubscribeOnAddressRangeMultiRelay(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.Relay);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.Description);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer.TempOn);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer.TempOff);
						this._subscribedCoolpad = true;
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySprinkler.NumberOf, dataElement.Address, false))
				{
					// Sprinklers follow the coolpad pattern: ranges on the first count after
					// Subscribe, with a multiplier of six or two.
					this._numberOfSprinkler = this.UpdateList<OutputsAndTemperaturesSprinklerDataItem>(_numberOfSprinkler, Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.SprinklerWaterTimer.TempOn, dataElement, OutputsAndTemperaturesSprinklerDataItemFactory);
					if (!_subscribedSprinkler)
					{
						_updatesNeeded += (int)_numberOfSprinkler * (IsCT3 ? 6 : 2);
					}
					if (!this._subscribedSprinkler)
					{
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.SprinklerWaterTimer.AverageTemp.TempValue);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.Status);
							this.SubscribeOnAddressRangeMultiRelay(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.Relay);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.Description);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.SprinklerWaterTimer.TempOn);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Sprinkler.SprinklerWaterTimer.TempOff);
						this._subscribedSprinkler = true;
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCool.NumberOf, dataElement.Address, false))
				{
					// The previous count is kept so ranges are subscribed only when the count
					// grows. A zero or shrinking count subscribes nothing and leaves
					// _subscribedCool false.
					uint numberOfCool = _numberOfCool;
					this._numberOfCool = this.UpdateList<OutputsAndTemperaturesCoolDataItem>(this._numberOfCool, Valroza.CT3.UI.Application.Model.Addresses.House.Cool.TempOn, dataElement, OutputsAndTemperaturesCoolDataItemFactory);
					// Set number of updates if needed
					if (!this._subscribedCool)
					{
						// Seven or three matches the ranges subscribed below for each mode. For
						// example, 2 cool outputs on CT3 add 14.
						_updatesNeeded += (int)_numberOfCool * (IsCT3 ? 7 : 3);
					}
					// Subscribe to average temperature and status so you can determine if this items should be visible
					if (numberOfCool < _numberOfCool)
					{
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.AverageTemp.TempValue);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Status);
							this.SubscribeOnAddressRangeMultiRelay(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Relay);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Description);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.TempOn);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.TempOff);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.TimerLink);
						this._subscribedCool = true;
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryTunnelFan.NumberOf, dataElement.Address, false))
				{
					// Tunnel fans also subscribe AllowedVentilationModes on CT3, giving eight
					// ranges against three otherwise. For example, 4 tunnel fans on CT3 add 32 to
					// _updatesNeeded.
					uint tunnelFan = _numberOfTunnelFan;
					this._numberOfTunnelFan = this.UpdateList<OutputsAndTemperaturesTunnelFanDataItem>(this._numberOfTunnelFan, Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.TempOn, dataElement, OutputsAndTemperaturesTunnelFanDataItemFactory);
					// Set number of updates if needed
					if (!this._subscribedTunnelFan)
					{
						_updatesNeeded += (int)_numberOfTunnelFan * (IsCT3 ? 8 : 3);
					}
					// Subscribe to average temperature and status so you can determine if this items should be visible
					if (tunnelFan < _numberOfTunnelFan)
					{
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.AverageTemp.TempValue);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.Status);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.Relay);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.Description);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.AllowedVentilationModes);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.TempOn);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.TempOff);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.TunnelFan.TimerLink);
						this._subscribedTunnelFan = true;
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryStirFan.NumberOf, dataElement.Address, false))
				{
					// Stir fans take seven ranges on CT3 and three otherwise, subscribed only when
					// the count grows.
					uint stirFan = _numberOfStirFan;
					this._numberOfStirFan = this.UpdateList<OutputsAndTemperaturesStirFanDataItem>(this._numberOfStirFan, Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.TempOn, dataElement, OutputsAndTemperaturesStirFanDataItemFactory);
					// Set number of updates if needed
					if (!this._subscribedStirFan)
					{
						_updatesNeeded += (int)_numberOfStirFan * (IsCT3 ? 7 : 3);
					}
					// Subscribe to average temperature and status so you can determine if this items should be visible
					if (stirFan < _numberOfStirFan)
					{
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.AverageTemp.TempValue);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.Status);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.Relay);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.Description);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.TempOn);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.TempOff);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.StirFan.TimerLink);
						this._subscribedStirFan = true;
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryExhaustFan.NumberOf, dataElement.Address, false))
				{
					// Exhaust fans match tunnel fans: eight ranges on CT3, including
					// AllowedVentilationModes, and three otherwise.
					uint exhaustFan = _numberOfExhaustFan;
					this._numberOfExhaustFan = this.UpdateList<OutputsAndTemperaturesExhaustFanDataItem>(this._numberOfExhaustFan, Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.TempOn, dataElement, OutputsAndTemperaturesExhaustFanDataItemFactory);
					// Set number of updates if needed
					if (!this._subscribedExhaustFan)
					{
						_updatesNeeded += (int)_numberOfExhaustFan * (IsCT3 ? 8 : 3);
					}
					// Subscribe to average temperature and status so you can determine if this items should be visible 
					if (exhaustFan < _numberOfExhaustFan)
					{
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.AverageTemp.TempValue);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.Status);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.Relay);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.Description);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.AllowedVentilationModes);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.TempOn);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.TempOff);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.ExhaustFan.TimerLink);
						this._subscribedExhaustFan = true;
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryVariableFan.NumberOf, dataElement.Address, false))
				{
					// Min and max variable-speed entries come from the same count but from
					// different base addresses. Each keeps its own previous count, so each side
					// decides separately whether to subscribe.
					uint numberOfVarFanMax = _numberOfVarFanMax;
					uint numberOfVarFanMin = _numberOfVarFanMin;
					// Base length 2 is used for min entries; Callback looks them up with
					// BaseAddressLength.
					this._numberOfVarFanMin = this.UpdateList<OutputsAndTemperaturesMinVariableSpeedDataItem>(this._numberOfVarFanMin, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMin, dataElement, OutputsAndTemperaturesMinVariableSpeedDataItemFactory, 2);
					// Set number of updates if needed
					if (!this._subscribedVarFanMin)
					{
						_updatesNeeded += (int)_numberOfVarFanMin * (IsCT3 ? 4 : 2);
					}
					// Base length 3 gives max entries their own keys; Callback looks them up with
					// BaseAddressLength + 1.
					this._numberOfVarFanMax = this.UpdateList<OutputsAndTemperaturesMaxVariableSpeedDataItem>(this._numberOfVarFanMax, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMax, dataElement, OutputsAndTemperaturesMaxVariableSpeedDataItemFactory, 3);
					// Set number of updates if needed
					if (!this._subscribedVarFanMax)
					{
						_updatesNeeded += (int)_numberOfVarFanMax * (IsCT3 ? 2 : 1);
					}
					// On CT3, AnOut and Control_Temp are subscribed next to TimerLink and TempMin.
					// Callback feeds those two values to both the min and the max entry of the
					// same fan.
					if (numberOfVarFanMin < _numberOfVarFanMin)
					{
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.AnOut);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.Control_Temp);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TimerLink);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMin);
						this._subscribedVarFanMin = true;
					}
					// Max entries have only the TempMax range.
					if (numberOfVarFanMax < _numberOfVarFanMax)
					{

						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMax);
						this._subscribedVarFanMax = true;
					}
				}
				else if (DataElementAddress.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHeater.NumberOf, dataElement.Address, false))
				{
					// Heaters subscribe Description in every mode. Average temperature, status and
					// relay are subscribed only on CT3.
					uint numberOfHeater = _numberOfHeater;
					this._numberOfHeater = this.UpdateList<OutputsAndTemperaturesHeaterDataItem>(this._numberOfHeater, Valroza.CT3.UI.Application.Model.Addresses.House.Heater.TempOn, dataElement, OutputsAndTemperaturesHeaterDataItemFactory);
					// Set number of updates if needed
					if (!this._subscribedHeater)
					{
						_updatesNeeded += (int)_numberOfHeater * (IsCT3 ? 6 : 2);
					}
					if (numberOfHeater < _numberOfHeater)
					{
						if (IsCT3)
						{
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.AverageTemp.TempValue);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.Status);
							this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.Relay);
						}
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.TempOn);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.TempOff);
						this.SubscribeOnAddressRange(Valroza.CT3.UI.Application.Model.Addresses.House.Heater.Description);
						this._subscribedHeater = true;
					}
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Determines if output dictionary contains output. Uses a basic hash code
		/// to facilitate lookup.
		/// </summary>
		/// <param name="entry">Output to check if contains</param>
		/// <param name="baseLength">Base length of address</param>
		/// <returns>Yes or no</returns>
		private bool OutputDictionaryContains(OutputsAndTemperaturesDataItemBase entry, int baseLength)
		{
			// The key is the address hash over the first baseLength levels, so an entry must be
			// checked with the same baseLength it was added with.
			return this._outputDictionary.ContainsKey(entry.BaseAddress.GetHashCode(baseLength));
		}


		/// <summary>
		/// Add an output entry to output dictionary. Uses a basic hash code
		/// to facilitate lookup.
		/// </summary>
		/// <param name="entry">Output entry</param>
		/// <param name="baseLength">Base length of address</param>
		private void OutputDictionaryAdd(OutputsAndTemperaturesDataItemBase entry, int baseLength)
		{
			// A key already present is left alone, so the first entry stored under a key stays.
			if (!this._outputDictionary.ContainsKey(entry.BaseAddress.GetHashCode(baseLength)))
			{
				this._outputDictionary.Add(entry.BaseAddress.GetHashCode(baseLength), entry);
			}
		}


		/// <summary>
		/// Remove an output entry from output dictionary. Uses a basic hash code
		/// to facilitate lookup.
		/// </summary>
		/// <param name="entry">Output entry</param>
		/// <param name="baseLength">Base length of address</param>
		private void OutputDictionaryRemove(OutputsAndTemperaturesDataItemBase entry, int baseLength)
		{
			// A missing key does nothing.
			if (this._outputDictionary.ContainsKey(entry.BaseAddress.GetHashCode(baseLength)))
			{
				this._outputDictionary.Remove(entry.BaseAddress.GetHashCode(baseLength));
			}
		}


		/// <summary>
		/// On program type updated
		/// </summary>
		/// <param name="programTypeChanged">Program type changed</param>
		protected override void OnProgramTypeUpdated(bool programTypeChanged)
		{
			// The programTypeChanged flag is not used. Any program type update is passed on as a
			// house data change.
			this.OnHouseDataChanged(EventArgs.Empty);
		}


		/// <summary>
		/// FACP client callback messages regarding house values
		/// </summary>
		/// <param name="dataElement">Data received - can't be null</param>
		/// <param name="first">First in data packet received</param>
		/// <param name="last">Last in data packet received</param>
		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			try
			{
				// Null or empty values, and elements rejected by CheckHouseAddressing, skip all
				// handling. They still reach the static pressure and last-element steps below.
				if (dataElement.Value != null && dataElement.Value.Length > 0 && this.CheckHouseAddressing(dataElement))
				{
					// Counts are recognised by the level-2 identifier and handled before any entry
					// lookup.
					if (dataElement.Address.Count >= 3 && dataElement.Address[2].Identifier == 173) // List number of items
					{
						this.OnCounterChanged(dataElement);
					}
					else if (dataElement.Address.Count >= 2 && dataElement.Address[1].Identifier == 116)
					{
						// Variable-fan values are handled before the general dictionary lookup
						// because max entries are keyed on three levels, which a lookup with
						// BaseAddressLength would not find. Only the VariableFan addresses below
						// are matched; any other element in this branch updates nothing.
						OutputsAndTemperaturesDataItemBase entryMin = null, entryMax = null;
						if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.AnOut, BaseAddressLength, 1, false))
						{
							// If In Out becomes available, clear min
							if (_outputDictionary.ContainsKey(dataElement.Address.GetHashCode(BaseAddressLength)))
							{
								entryMin = _outputDictionary[dataElement.Address.GetHashCode(BaseAddressLength)];
							}

							// If In Out becomes available, clear max
							IDataElementAddress address = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMax);
							address[1].Index = dataElement.Address[1].Index;
							Version v = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
							ushort house = 0;
							// The house index goes into the address only when the mobile server
							// version has major 3 or more and revision above 316, as in
							// UpdateList. For example, revision 317 uses the current house, while
							// revision 316 leaves 0.
							if (v.Major >= 3 && v.Revision > 316)
							{
								house = (ushort)App.GatewayModel.CurrentHouse.Index;
							}
							address[0].Index = house;
							if (_outputDictionary.ContainsKey(address.GetHashCode(BaseAddressLength + 1)))
							{
								entryMax = _outputDictionary[address.GetHashCode(BaseAddressLength + 1)];
							}
						}
						else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMax, BaseAddressLength, 1, false))
						{
							// A TempMax value carries its own three-level address, so it is hashed
							// directly.
							if (_outputDictionary.ContainsKey(dataElement.Address.GetHashCode(BaseAddressLength + 1)))
							{
								entryMax = _outputDictionary[dataElement.Address.GetHashCode(BaseAddressLength + 1)];
							}
						}
						else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMin, BaseAddressLength, 1, false))
						{
							// TempMin, TimerLink and the min part of AnOut and Control_Temp all
							// hash the incoming address over two levels to reach the min entry.
							if (_outputDictionary.ContainsKey(dataElement.Address.GetHashCode(BaseAddressLength)))
							{
								entryMin = _outputDictionary[dataElement.Address.GetHashCode(BaseAddressLength)];
							}
						}
						else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.Control_Temp, BaseAddressLength, 1, false))
						{
							if (_outputDictionary.ContainsKey(dataElement.Address.GetHashCode(BaseAddressLength)))
							{
								entryMin = _outputDictionary[dataElement.Address.GetHashCode(BaseAddressLength)];
							}

							// If control temp becomes available, clear max
							IDataElementAddress address = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TempMax);
							address[1].Index = dataElement.Address[1].Index;
							ushort house = 0;
							Version v = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
							if (v.Major >= 3 && v.Revision > 316)
							{
								house = (ushort)App.GatewayModel.CurrentHouse.Index;
							}
							address[0].Index = house;
							if (_outputDictionary.ContainsKey(address.GetHashCode(BaseAddressLength + 1)))
							{
								entryMax = _outputDictionary[address.GetHashCode(BaseAddressLength + 1)];
							}
						}
						else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VariableFan.TimerLink, BaseAddressLength, 1, false))
						{
							if (_outputDictionary.ContainsKey(dataElement.Address.GetHashCode(BaseAddressLength)))
							{
								entryMin = _outputDictionary[dataElement.Address.GetHashCode(BaseAddressLength)];
							}
						}

						// OutputAssigned is read before and after TryUpdate, so the entry moves
						// into or out of the lists only when that value changes.
						if (entryMin != null)
						{
							bool wasAssigned = entryMin.OutputAssigned;
							entryMin.TryUpdate(dataElement);

							// On CT2, an updated entry is added whenever it is missing, assigned
							// or not. Otherwise it is added only on the change to assigned, which
							// also appends it to MinVariableSpeedDataItems in arrival order.
							if (this.IsCT2) {
								if (!UnsortedOutputEntries.Contains(entryMin)) {
									UnsortedOutputEntries.Add(entryMin);
								}
							}
							else {
								if (!wasAssigned && entryMin.OutputAssigned)
								{
									UnsortedOutputEntries.Add(entryMin);
									_minVariableSpeedEntries.Add(entryMin);
								}
							}

							// Losing assignment removes the entry in every mode.
							if (wasAssigned && !entryMin.OutputAssigned)
							{
								UnsortedOutputEntries.Remove(entryMin);
								_minVariableSpeedEntries.Remove(entryMin);
							}
							// Each entry update counts once, so an AnOut or Control_Temp value
							// that reaches both a min and a max entry counts twice.
							this._updatesDone++;
						}
						if (entryMax != null)
						{
							bool wasAssigned = entryMax.OutputAssigned;
							entryMax.TryUpdate(dataElement);

							if (this.IsCT2)
							{
								if (!UnsortedOutputEntries.Contains(entryMax))
								{
									UnsortedOutputEntries.Add(entryMax);
								}
							}
							else
							{
								if (!wasAssigned && entryMax.OutputAssigned) {
									UnsortedOutputEntries.Add(entryMax);									
									// Max entries are stored in the four fixed slots by Index. An
									// Index of four or more throws, and the catch skips the rest
									// of this element.
									_maxVariableSpeedEntries[entryMax.Index] = entryMax;
								}
							}
							
							if (wasAssigned && !entryMax.OutputAssigned)
							{
								UnsortedOutputEntries.Remove(entryMax);
								// Nulling the slot instead of removing it keeps every other max
								// entry at its own index.
								_maxVariableSpeedEntries[entryMax.Index] = null;
							}
							this._updatesDone++;
						}
					}
					else if (this._outputDictionary.ContainsKey(dataElement.Address.GetHashCode(BaseAddressLength)))
					{
						// Every other per-output value finds its entry by hashing the first
						// BaseAddressLength levels of its address. Values from an output's other
						// ranges reach it only when those levels hash the same as its base
						// address.
						OutputsAndTemperaturesDataItemBase entry = this._outputDictionary[dataElement.Address.GetHashCode(BaseAddressLength)];
						bool wasAssigned = entry.OutputAssigned;
						entry.TryUpdate(dataElement);

						// Same list rule as for variable-speed entries: on CT2 add whenever
						// missing, otherwise only on the change to assigned.
						if (this.IsCT2)
						{
							if (!UnsortedOutputEntries.Contains(entry))
							{
								UnsortedOutputEntries.Add(entry);
							}
						}
						else
						{
							if (!wasAssigned && entry.OutputAssigned)
							{
								UnsortedOutputEntries.Add(entry);
							}
						}
					

						if (wasAssigned && !entry.OutputAssigned)
						{
							UnsortedOutputEntries.Remove(entry);
						}

						// Counted once per handled value, like the variable-speed updates.
						this._updatesDone++;
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.Installed, false))
					{
						// Tunnel installed
						this._tunnelInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
						// ToBoolean reads only the first byte, and any non-zero byte counts as
						// installed.
						if (_tunnelInstalled)
						{
							// Add tunnel mode
							if (!UnsortedOutputEntries.Contains(_tunnelModeDataItem))
							{
								UnsortedOutputEntries.Add(_tunnelModeDataItem);
							}
						}
						else
						{
							// Remove tunnel mode
							UnsortedOutputEntries.Remove(_tunnelModeDataItem);
						}
						// The flag is pushed to the attic item and to the tunnel fan entries
						// present in the dictionary at this moment.
						_atticAirDataItem.TunnelInstalled = _tunnelInstalled;
						foreach (OutputsAndTemperaturesDataItemBase entry in _outputDictionary.Values)
						{
							if (entry is OutputsAndTemperaturesTunnelFanDataItem tunnelFanEntry)
							{
								tunnelFanEntry.TunnelInstalled = _tunnelInstalled;
							}
						}
						
						
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.Installed, false))
					{
						// Natural installed
						this._naturalInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
						// Natural mode also gates the main curtain range item, which needs
						// _mainCurtainInstalled as well.
						if (_naturalInstalled)
						{
							// Add natural mode
							if (!UnsortedOutputEntries.Contains(_naturalModeDataItem))
							{
								UnsortedOutputEntries.Add(_naturalModeDataItem);
							}
							if (!UnsortedOutputEntries.Contains(_mainCurtainRangeDataItem) && _mainCurtainInstalled)
							{
								UnsortedOutputEntries.Add(_mainCurtainRangeDataItem);
							}
						}
						else
						{
							// Remove natural mode
							UnsortedOutputEntries.Remove(_naturalModeDataItem);
							if (UnsortedOutputEntries.Contains(_mainCurtainRangeDataItem))
							{
								UnsortedOutputEntries.Remove(_mainCurtainRangeDataItem);
							}
						}
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.Alternate_MV_Fans, false))
					{
						// Both collections are walked: UnsortedOutputEntries holds the fixed
						// items, which are not in the dictionary, while the dictionary also holds
						// entries not shown yet.
						this._alternateMinVent = BitConverter.ToBoolean(dataElement.Value, 0);
						foreach (OutputsAndTemperaturesDataItemBase entry in UnsortedOutputEntries)
						{
							entry.AlternateMinVent = this._alternateMinVent;
						}
						foreach (OutputsAndTemperaturesDataItemBase entry in _outputDictionary.Values)
						{
							entry.AlternateMinVent = this._alternateMinVent;
						}
					}
					else
					{
						// Anything left is offered to every fixed item, and each item's TryUpdate
						// decides what to do with it. Spare temperature visibility is rechecked
						// because the update may change OutputAssigned.
						this._staticPressure?.TryUpdate(dataElement);
						this._atticAirDataItem?.TryUpdate(dataElement);
						if (this._spareTempDataItem != null)
						{
							this._spareTempDataItem.TryUpdate(dataElement);
							this.UpdateSpareTemperatureVisibility();
						}
						this._tunnelModeDataItem?.TryUpdate(dataElement);
						this._mainCurtainRangeDataItem?.TryUpdate(dataElement);
						this._naturalModeDataItem?.TryUpdate(dataElement);
						this._setTemperatureDataItem?.TryUpdate(dataElement);
					}
				}

				// Set visibility of static pressure
				UpdateStaticPressureVisibility();

				// Sorting only once a packet's last element is handled avoids rebuilding
				// OutputEntries for every value.
				if (last)
				{
					// Refresh the list for visibility and sorting
					RefreshOutputEntries();
					OnLastItemReceived(EventArgs.Empty);
				}
			}
			catch ( Exception )
			{
			}
		}

		/// <summary>
		/// Refresh the list for visibility, if any items need to be
		/// added or removed and if list needs to be sorted. Called after all
		/// first packets received.
		/// </summary>
		public void RefreshOutputEntries()
		{
			// A sort is triggered by OnTempChanged, by EnableSort set from outside, or by a change
			// in entry count while at least two entries exist.
			if (OnTempChanged)
			{
				EnableSort = true;
				OnTempChanged = false;
			}
			// For example, a previous count of 3 and a current count of 4 sorts. A list that drops
			// to one or zero entries does not trigger a sort through this check alone.
			if (_previousCount != UnsortedOutputEntries.Count && UnsortedOutputEntries.Count > 1)
			{
					EnableSort = true;
				_previousCount = UnsortedOutputEntries.Count;
			}
			if (EnableSort)
			{
				// After sorting, the count is recorded and EnableSort cleared, so the next refresh
				// sorts only on a new change.
				Sort();
				_previousCount = UnsortedOutputEntries.Count;
				EnableSort = false;
			}
		}


		/// <summary>
		/// Updates visibility of static pressure item
		/// </summary>
		private void UpdateStaticPressureVisibility()
		{
			// Set visibility of static pressure
			if (this._staticPressure != null)
			{
				// Acts only when list membership and Visible disagree, so repeated calls change
				// nothing once they match. With no static pressure item, nothing happens.
				if (UnsortedOutputEntries.Contains(this._staticPressure)
				    && !this._staticPressure.Visible)
				{
					UnsortedOutputEntries.Remove(this._staticPressure);
				}
				else if (!UnsortedOutputEntries.Contains(this._staticPressure)
				         && this._staticPressure.Visible)
				{
					UnsortedOutputEntries.Add(this._staticPressure);
				}
			}
		}


		/// <summary>
		/// Updates visibility of attic air item
		/// </summary>
		private void UpdateAtticAirVisibility()
		{
			// Shown while either inlet kind is installed. The Contains checks keep the item from
			// being added twice.
			if (this._ceilingInletInstalled || this._combinedInletInstalled)
			{
				if (!UnsortedOutputEntries.Contains(this._atticAirDataItem))
				{
					UnsortedOutputEntries.Add(this._atticAirDataItem);
				}
			}
			else
			{
				if (UnsortedOutputEntries.Contains(this._atticAirDataItem))
				{
					UnsortedOutputEntries.Remove(this._atticAirDataItem);
				}
			}
		}


		/// <summary>
		/// Updates visibility of spare temperature item
		/// </summary>
		private void UpdateSpareTemperatureVisibility()
		{
			// Needs both an installed spare output and an assigned item; if either is missing, the
			// item is removed.
			if (this._spareTemperatureInstalled && this._spareTempDataItem.OutputAssigned)
			{
				if (!UnsortedOutputEntries.Contains(this._spareTempDataItem))
				{
					UnsortedOutputEntries.Add(this._spareTempDataItem);
				}
			}
			else
			{
				if (UnsortedOutputEntries.Contains(this._spareTempDataItem))
				{
					UnsortedOutputEntries.Remove(this._spareTempDataItem);
				}
			}
		}


		/// <summary>
		/// Updates a list as more or less outputs may be available
		/// </summary>
		/// <typeparam name="T">Data item type</typeparam>
		/// <param name="currentNumberOf">Current number of</param>
		/// <param name="baseAddress">Base address</param>
		/// <param name="newValue">New value to set</param>
		/// <param name="factory">Factory delegate to create a specfic output data item</param>
		internal uint UpdateList<T>(uint currentNumberOf, IDataElementAddress baseAddress, IDataElement newValue, DataElementFactoryDelegate factory, int baseLength) where T : OutputsAndTemperaturesDataItemBase
		{
			try
			{
				uint numberOf;
				// A zero- or one-byte value counts as zero outputs. Two or three bytes make
				// ToUInt32 throw, and the catch returns 0.
				if (newValue.Value.Length == 0 || newValue.Value.Length == 1)
				{
					numberOf = 0;
				}
				else
				{
					numberOf = BitConverter.ToUInt32(newValue.Value, 0);
				}

				// We might have removed a room, then check for items to remove
				if (numberOf < currentNumberOf)
				{
					// Iterate through entries and remove items based on type and value of base index
					for (int i = this.UnsortedOutputEntries.Count - 1; i >= 0; i--)
					{
						// Only entries of type T whose level-1 index is at least the new count are
						// dropped; for example, going from 5 to 3 drops indexes 3 and 4. Walking
						// backwards keeps RemoveAt from shifting entries not yet visited.
						if (this.UnsortedOutputEntries[i] is T && this.UnsortedOutputEntries[i].BaseAddress[1].Index >= numberOf)
						{
							OutputDictionaryRemove(this.UnsortedOutputEntries[i], baseLength);
							UnsortedOutputEntries.RemoveAt(i);
						}
					}
				}
				// We might have added room, so add items
				else if (numberOf > currentNumberOf)
				{
					// One address object is reused for every entry created in the loop, with only
					// its indexes changed between factory calls.
					IDataElementAddress address = new DataElementAddress(baseAddress);
					
					// Same version rule as in Callback, so keys built there match the ones built
					// here.
					Version v = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
					ushort house = 0;
					if (v.Major >= 3 && v.Revision > 316)
					{
						house = (ushort)App.GatewayModel.CurrentHouse.Index;
					}
                    // New entries cover indexes from the old count up to one below the new count;
                    // for example, 2 to 5 creates 2, 3 and 4. They go only into the dictionary,
                    // and Callback lists them once they are assigned.
                    for (uint i = currentNumberOf; i < numberOf; i++)
					{
						address[1].Index = (ushort)i;
	                    address[0].Index = house;
						OutputsAndTemperaturesDataItemBase entry = factory(this, address);
						OutputDictionaryAdd(entry, baseLength);
					}
				}
				// The new count is returned for the caller to store. An unchanged count adds and
				// removes nothing.
				return numberOf;
			}
			catch (Exception)
			{
				// Any failure reports zero outputs, which the caller stores as the new count.
				return 0;
			}
		}


		/// <summary>
		/// Updates a list as more or less outputs may be available
		/// </summary>
		/// <typeparam name="T">Data item type</typeparam>
		/// <param name="currentNumberOf">Current number of</param>
		/// <param name="baseAddress">Base address</param>
		/// <param name="newValue">New value to set</param>
		/// <param name="factory">Factory delegate to create a specfic output data item</param>
		internal uint UpdateList<T>(uint currentNumberOf, IDataElementAddress baseAddress, IDataElement newValue, DataElementFactoryDelegate factory) where T : OutputsAndTemperaturesDataItemBase
		{
			// Uses the default base length of 2, which suits every kind except max variable-speed
			// entries.
			return UpdateList<T>(currentNumberOf, baseAddress, newValue, factory, 2);
		}
		
		/// <summary>
		/// Sort items according to value
		/// </summary>
		public void Sort()
		{
			try {
				// Entries are ordered by descending OnTemperature. OrderByDescending is stable, so
				// equal temperatures keep their order from UnsortedOutputEntries.
				var sorted = UnsortedOutputEntries.OrderByDescending(dataItem => dataItem.OnTemperature.GetValue()).ToList();
				// To observable for ObservableProperty changes
				this.OutputEntries = new ObservableCollection<OutputsAndTemperaturesDataItemBase>(sorted);
				// A new collection is assigned rather than refilled, which raises PropertyChanged
				// for OutputEntries before this Reset is raised.
				this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
			catch (Exception)
			{
			}
		}
		


		/// <summary>
		/// Subscribe on address range
		/// </summary>
		/// <param name="startAddress">Start address</param>
		private async void SubscribeOnAddressRange(IDataElementAddress startAddress)
		{
			// This method is async void, so callers continue before the subscription completes. An
			// exception here does not reach the caller's try/catch, so it is caught here.
			try
			{
				// async void, so callers continue before the subscription completes.
				// CreateRangeEndAddress is given level 1, the level whose Index UpdateList sets to
				// each output number.
				IDataElementAddress startElementAddresss = new DataElementAddress(startAddress);
				IDataElementAddress endElementAddress = DataElementAddress.CreateRangeEndAddress(startElementAddresss, 1);
				await App.CommunicationManager.Subscribe(new DataElementRange(startElementAddresss, endElementAddress), Callback);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Subscribe on address range, multirelay
		/// </summary>
		/// <param name="startAddress">Start address</param>
		private async void SubscribeOnAddressRangeMultiRelay(IDataElementAddress startAddress)
		{
			try
			{
				// Passes levels 1 and 2 where the plain form passes only level 1. Failures are
				// swallowed here because no caller awaits this method.
				IDataElementAddress endElementAddress = DataElementAddress.CreateRangeEndAddress(new DataElementAddress(startAddress), 1, 2);
				await App.CommunicationManager.Subscribe(new DataElementRange(startAddress, endElementAddress), Callback);
			}
			catch (Exception)
			{
			}
		}
		

		private IDataElementRange CreateAddressRange(IDataElementAddress baseAddress, uint oldNumberOf, uint newNumberOf)
		{
			// Builds a range between two counts: the start index is the old count − 1 and the end
			// index is the new count − 1. For example, 2 to 5 gives indexes 1 to 4. A zero count
			// leaves that end at the base address's own index.
			IDataElementAddress startAddress = new DataElementAddress(baseAddress);
			IDataElementAddress endAddress = new DataElementAddress(baseAddress);

			if (oldNumberOf > 0)
			{
				startAddress[1].Index = (ushort)(oldNumberOf - 1);
			}
			if (newNumberOf > 0)
			{
				endAddress[1].Index = (ushort)(newNumberOf - 1);
			}
			return new DataElementRange(startAddress, endAddress);
		}

		private IDataElementRange CreateAddressRangeMulti(IDataElementAddress baseAddress, uint oldNumberOf, uint newNumberOf)
		{
			IDataElementAddress startAddress = new DataElementAddress(baseAddress);
			IDataElementAddress endAddress = new DataElementAddress(baseAddress);
			// 0xffff is the largest ushort, so the level-2 end reaches the top of that level.
			// Level 1 follows the same count rule as CreateAddressRange.
			endAddress[2].Index = 0xffff;
			if (oldNumberOf > 0)
			{
				startAddress[1].Index = (ushort)(oldNumberOf - 1);
			}
			if (newNumberOf > 0)
			{
				endAddress[1].Index = (ushort)(newNumberOf - 1);
			}
			return new DataElementRange(startAddress, endAddress);
		}


		/// <summary>
		/// Unsubscribe on address range
		/// </summary>
		/// <param name="startAddress">Start address</param>
		private async void UnsubscribeOnAddressRange(IDataElementAddress startAddress)
		{
			try
			{
				// async void: Unsubscribe does not wait for this call, and failures are swallowed
				// here.
				IDataElementAddress endElementAddress = DataElementAddress.CreateRangeEndAddress(startAddress, 1);
				await App.CommunicationManager.Unsubscribe(new DataElementRange(startAddress, endElementAddress), Callback);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Unsubscribe on address range, multirelay
		/// </summary>
		/// <param name="startAddress">Start address</param>
		private async void UnsubscribeOnAddressRangeMultiRelay(IDataElementAddress startAddress)
		{
			try
			{
				// Uses levels 1 and 2, like SubscribeOnAddressRangeMultiRelay, for the relay
				// ranges subscribed that way.
				IDataElementAddress endElementAddress = DataElementAddress.CreateRangeEndAddress(new DataElementAddress(startAddress), 1, 2);
				await App.CommunicationManager.Unsubscribe(new DataElementRange(startAddress, endElementAddress), Callback);
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Sort replaces the whole collection instead of editing it, so bindings follow
		/// PropertyChanged. Subscribe and Unsubscribe clear it on the main thread.
		/// </summary>
		public ObservableCollection<OutputsAndTemperaturesDataItemBase> OutputEntries { 
			get
			{
				return this._outputEntries;
			}
			set
			{
				// Assigning the same reference raises no notification.
				if (Object.Equals(value, this._outputEntries))
				{
					return;
				}
				this._outputEntries = value;
				this.OnPropertyChanged("OutputEntries");
			}
		}

		/// <summary>
		/// Raises no change notification; the page sees changes only after Sort copies them into
		/// OutputEntries.
		/// </summary>
		public List<OutputsAndTemperaturesDataItemBase> UnsortedOutputEntries
		{
			get
			{
				return _unsortedOutputEntries;
			}

			set
			{
				if (Object.Equals(value, _unsortedOutputEntries))
				{
					return;
				}
				_unsortedOutputEntries = value;
			}
		}

		public OutputsAndTemperaturesDataItemBase SetTemperatureDataItem => _setTemperatureDataItem;

		public Comparison<OutputsAndTemperaturesDataItemBase> Comparison
		{
			set => _comparison = value;
		}

		/// <summary>
		/// Setting true raises OnTemperatureChanged and then puts the flag back to false, so the
		/// getter reads false after any set.
		/// </summary>
		public bool OnTempChanged
		{
			get
			{
				return _onTempChanged;
			}
			set
			{
				_onTempChanged = value;
				if(_onTempChanged)
				{
					OnOnTemperatureChanged(EventArgs.Empty);
					_onTempChanged = false;
				}
			}
		}

		/// <summary>
		/// Min entries in the order they became assigned, not by index.
		/// </summary>
		public List<OutputsAndTemperaturesDataItemBase> MinVariableSpeedDataItems
		{
			get
			{
				return _minVariableSpeedEntries;
			}
		}

		/// <summary>
		/// Four slots addressed by Index, null where no max entry is assigned.
		/// </summary>
		public List<OutputsAndTemperaturesDataItemBase> MaxVariableSpeedDataItems
		{
			get
			{
				return _maxVariableSpeedEntries;
			}

		}

		public OutputsAndTemperaturesDataItemBase NaturalModeDataItem => _naturalModeDataItem;

		public OutputsAndTemperaturesDataItemBase TunnelModeDataItem => _tunnelModeDataItem;

		public OutputsAndTemperaturesDataItemBase MainCurtainRangeDataItem => _mainCurtainRangeDataItem;
		/// <summary>
		/// Set from outside to make the next RefreshOutputEntries sort; it is cleared after
		/// sorting.
		/// </summary>
		public bool EnableSort { get; set; }

		/// <summary>
		/// Factories passed to UpdateList. Each one gives the new item its links, the base address
		/// and the CT2 flag.
		/// </summary>
		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesTunnelFanDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesTunnelFanDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesStirFanDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesStirFanDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesExhaustFanDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesExhaustFanDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesMaxVariableSpeedDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesMaxVariableSpeedDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesMinVariableSpeedDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesMinVariableSpeedDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesHeaterDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesHeaterDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesCoolDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesCoolDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesCoolpadDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesCoolPadDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesSprinklerDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			return new OutputsAndTemperaturesSprinklerDataItem(DataItemLinks, baseAddress, this.IsCT2);
		}

		private OutputsAndTemperaturesDataItemBase OutputsAndTemperaturesSecondSPDataItemFactory(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
		{
			// Also stores the item for the static pressure visibility check. With several second
			// SP outputs, only the last one created is kept there.
			this._staticPressure = new OutputsAndTemperaturesSecondStatPressureDataItem(DataItemLinks, baseAddress, this.IsCT2);
			return _staticPressure;
		}


		/// <summary>
		/// Null-conditional invokes let these events fire safely with no subscribers.
		/// </summary>
		protected virtual void OnOnTemperatureChanged(EventArgs e)
		{
			OnTemperatureChanged?.Invoke(this, e);
		}

		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			CollectionChanged?.Invoke(this, e);
		}

		protected virtual void OnLastItemReceived(EventArgs e)
		{
			LastItemReceived?.Invoke(this, e);
		}
	}
}
