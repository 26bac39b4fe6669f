/*
 * Keeps a live view of a house's airflow curve: whether the curve is active, the current day
 * number, the minimum, maximum and current airflow, and ten bendpoint entries. The constructor
 * builds the fixed addresses and ranges, Subscribe hands them to the communication manager with
 * Callback, and Callback routes each incoming element to a cached field or to the bendpoint entry
 * whose index matches. When a batch ends, sortList reorders the entries by day, renumbers them and
 * rebuilds the chart series of day against high flow. Property-change notifications and the
 * CurrentAirflowChanged event tell listeners which value moved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Steema.TeeChart.Styles;
using System.Xml.Schema;
using System.Xml.Serialization;
using Xamarin.Essentials;

namespace API.Mobile.CT3.Model.Curves
{
    public class CurvesAirflowData : BaseModel
    {

        public delegate void CurrentAirflowChangeEvent(object sender, EventArgs e);

        /// <summary>
        /// Used twice: as the length passed to CreateRangeEndAddress and as the address position
        /// that holds a bendpoint's index, both when entries are created and when Callback matches
        /// them.
        /// </summary>
        private const int _BaseAddressLength = 3;

        private DataBool _curveActive;
        private DataInt _dayNumber;

        /// <summary>
        /// These three hold values already passed through UnitConverter.ConvertAirflowToUI, so the
        /// getters return display units rather than raw element values.
        /// </summary>
        private uint _valueLow;
        private uint _valueHigh;
        private uint _currentAirflow;

        private IDataElement _curveActiveDataElement;
        private IDataElement _dayNumberDataElement;

        private IDataElement _valueLowDataElement;
        private IDataElement _valueHighDataElement;
        private IDataElement _currentAirflowDataElement;

        private List<IDataElementAddress> _subscriptionAddresses;

        //For each of these we select the top branch
        //and create an end address with range, which is inclusive
        //This will include all bendpoints from 0-1000, for the specific value
        private List<IDataElementRange> _subscriptionRanges;

        private IDataElementAddress _startAddressBendPointDay;
        private IDataElementAddress _endAddressBendPointDay;

        private IDataElementAddress _startAddressBendPointLow;
        private IDataElementAddress _endAddressBendPointLow;

        private IDataElementAddress _startAddressBendPointHigh;
        private IDataElementAddress _endAddressBendPointHigh;

        private Collection<CurvesAirflowEntry> _airflowEntries;

        /// <summary>
        /// AirflowEntries must exist before DataElementSetup runs, because setup clears and fills
        /// it.
        /// </summary>
        public CurvesAirflowData()
        {
            AirflowEntries = new Collection<CurvesAirflowEntry>();
            HighSeries = new Line();
            DataElementSetup();
        }

        public Collection<CurvesAirflowEntry> AirflowEntries
        {
            get
            {
                return _airflowEntries;
            }
            set
            {
                if (Equals(value, _airflowEntries))
                {
                    return;
                }
                _airflowEntries = value;
                OnPropertyChanged("AirflowEntries");
            }
        }

        /// <summary>
        /// Has no setter; sortList clears and refills this same instance on every completed batch.
        /// </summary>
        public Series HighSeries { get; }

        /// <summary>
        /// Does nothing while the client is missing or disconnected, so a model constructed offline
        /// needs Subscribe called again once connected; single addresses are subscribed before the
        /// bendpoint ranges.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                    await App.CommunicationManager.Subscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {
                //Ignore any exception. Possible that there is no connection to the FACP server at the moment
            }
        }

        /// <summary>
        /// Mirrors Subscribe with the same lists and Callback; any failure is swallowed the same
        /// way.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                    await App.CommunicationManager.Unsubscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {
                //Ignore any exception. Possible that there is no connection to the FACP server at the moment
            }
        }


        private void DataElementSetup()
        {
            //define values and step sizes
            _curveActiveDataElement = new DataElement(new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveActive));
            _dayNumberDataElement = new DataElement(new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AgeDay.AgeDayNumber));

            _valueLowDataElement = new DataElement(new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.MinFlow));
            _valueHighDataElement = new DataElement(new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.MaxFlow));
            _currentAirflowDataElement = new DataElement(new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurrentAirflow));

            //Prepare the subscription addresses
            _subscriptionAddresses = new List<IDataElementAddress>(4);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveActive);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AgeDay.AgeDayNumber);

            //We only need to update the highest point for the graph, so the low flow is not subscribed
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.MaxFlow);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurrentAirflow);

            _startAddressBendPointDay = Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.Bendpoint.DayNumber;
            // Each bendpoint field gets a start address and a computed end address, which together
            // form one of the three ranges below.
            _endAddressBendPointDay = DataElementAddress.CreateRangeEndAddress(_startAddressBendPointDay, (_BaseAddressLength));

            _startAddressBendPointLow = Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.Bendpoint.MinFlow;
            _endAddressBendPointLow = DataElementAddress.CreateRangeEndAddress(_startAddressBendPointLow, (_BaseAddressLength));

            _startAddressBendPointHigh = Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.Bendpoint.MaxFlow;
            _endAddressBendPointHigh = DataElementAddress.CreateRangeEndAddress(_startAddressBendPointHigh, (_BaseAddressLength));

            _subscriptionRanges = new List<IDataElementRange>(3);
            _subscriptionRanges.Add(new DataElementRange(_startAddressBendPointDay, _endAddressBendPointDay));
            _subscriptionRanges.Add(new DataElementRange(_startAddressBendPointLow, _endAddressBendPointLow));
            _subscriptionRanges.Add(new DataElementRange(_startAddressBendPointHigh, _endAddressBendPointHigh));

            AirflowEntries.Clear();
            // Creates ten entries, indexes 0 to 9, each built from the bendpoint root with its
            // index written at position _BaseAddressLength; Callback later finds an entry by
            // comparing that same position.
            for (ushort i = 0; i < 10; i++)
            {
                DataElementAddress address = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.Bendpoint.Root);
                address[_BaseAddressLength].Index = i;

                AirflowEntries.Add(new CurvesAirflowEntry(address));
            }



            // These start as false and 0 and keep those values until Callback receives data for
            // their addresses.
            _curveActive = new DataBool(false, _curveActiveDataElement);
            _dayNumber = new DataInt(0, _dayNumberDataElement, UnitType.Unitless);
        }



        /// <summary>
        /// An element with a null or empty value is not parsed, but lastItem is still honoured, so
        /// the sort runs at the end of every batch even if the last element carried nothing.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool lastItem)
        {
            if (dataElement.Value != null && dataElement.Value.Length > 0)
            {
                //Make sure the incoming data is from the house
                if (CheckHouseAddressing(dataElement))
                {
                    IDataElementAddress incomingAddress = dataElement.Address;

                    // The fixed addresses are tested first; anything from the house that matches
                    // none of them falls through to the bendpoint loop at the end.
                    if (DataElementAddress.AreEqual(incomingAddress, Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveActive, false))
                    {
                        // Only the first byte is read here. CurveActiveUI gets a plain copy, but
                        // the notification raised is for CurveActive.
                        _curveActive.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                        CurveActiveUI = _curveActive.GetValue();
                        OnPropertyChanged("CurveActive");
                    }

                    else if (DataElementAddress.AreEqual(incomingAddress, Valroza.CT3.UI.Application.Model.Addresses.House.AgeDay.AgeDayNumber, false))
                    {
                        // Reads a 32-bit integer from the start of the value, so the value needs
                        // at least four bytes or BitConverter throws.
                        _dayNumber.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                        OnPropertyChanged("DayNumber");
                    }

                    else if (DataElementAddress.AreEqual(incomingAddress, Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.MinFlow, false))
                    {
                        _valueLow = UnitConverter.ConvertAirflowToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                        OnPropertyChanged("AirflowLow");
                    }

                    else if (DataElementAddress.AreEqual(incomingAddress, Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurveAirflow.MaxFlow, false))
                    {
                        _valueHigh = UnitConverter.ConvertAirflowToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                        OnPropertyChanged("AirflowHigh");
                    }

                    else if (DataElementAddress.AreEqual(incomingAddress, Valroza.CT3.UI.Application.Model.Addresses.House.HouseClimate.CurrentAirflow, false))
                    {
                        // Current airflow raises its own event instead of a property-change
                        // notification.
                        _currentAirflow = UnitConverter.ConvertAirflowToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                        OnCurrentAirflowChanged(EventArgs.Empty);
                    }

                    else
                    {
                        // Every entry whose index equals position _BaseAddressLength of the
                        // incoming address gets the element; TryUpdate decides whether it applies
                        // to that entry.
                        foreach (CurvesAirflowEntry entry in AirflowEntries)
                        {
                            if (entry.Index == incomingAddress[_BaseAddressLength].Index)
                            {
                                entry.TryUpdate(dataElement);
                            }
                        }
                    }
                }
            }

            if (lastItem)
            {
                sortList();
            }

        }


        //Need to sort list and set to the property (USED FOR THE TABLE VIEW)
        private void sortList()
        {
            // Sort the list based on the selected value - order in a new list to clear xml variables
            List<CurvesAirflowEntry> entries = AirflowEntries.OrderBy(DataItem => DataItem.BPDay).ToList();
            // A new collection is built so that assigning it to AirflowEntries gives a different
            // reference and raises the change notification; reassigning the same instance would be
            // skipped by the setter's Equals check.
            Collection<CurvesAirflowEntry> sortedList = new Collection<CurvesAirflowEntry>();
            HighSeries.Clear();

            //Setting index ounter to give a BP index 1 thru 10
            int indxCounter = 1;

            //This was needed to remove the properties/variables that are in the list, null values were added, giving false level reading on Shop Setting Sumamry (XML)
            foreach (CurvesAirflowEntry entry in entries)
            {
                // BPNumber is the position after sorting, not the stored index. For days 20, 5 and
                // 1000, the entries get numbers 2, 1 and 3 in that order.
                entry.BPNumber = indxCounter;
                indxCounter = indxCounter + 1;
                sortedList.Add(entry);
                //Only plot the datapoint if it has been configured
                if (entry.BPDay != 1000)
                {
                    // A high value equal to uint.MaxValue is plotted as 0 rather than at the top
                    // of the range.
                    HighSeries.Add(entry.BPDay.GetValue(), (entry.BPHigh.GetValue() != uint.MaxValue) ? entry.BPHigh.GetValue() : 0);

                }
            }

            // The entries keep the Index set when they were created, so Callback still matches
            // them correctly after they are reordered here.
            AirflowEntries = sortedList;
            OnPropertyChanged("HighSeries");
        }


        #region Getters
        /// <summary>
        /// Returns application-cached CurveActive value
        /// </summary>
        public DataBool CurveActive
        {
            get
            {
                return _curveActive;
            }
        }

        /// <summary>
        /// A public, settable bool with no change notification of its own; Callback keeps it in
        /// step with _curveActive and then raises "CurveActive".
        /// </summary>
        public bool CurveActiveUI { get; set; }

        /// <summary>
        /// Returns age/day number value
        /// </summary>
        public DataInt DayNumber
        {
            get
            {
                return _dayNumber;
            }
        }


        public uint AirflowLow
        {
            get
            {
                return _valueLow;
            }
        }

        public uint AirflowHigh
        {
            get
            {
                return _valueHigh;
            }
        }

        public uint CurrentAirflow
        {
            get
            {
                return _currentAirflow;
            }
        }
        #endregion


        /// <summary>
        /// Keeps the event's subscribers out of serialization along with the rest of the object.
        /// </summary>
        [field: NonSerialized]
        public event CurrentAirflowChangeEvent CurrentAirflowChanged;

        /// <summary>
        /// Raised only from the CurrentAirflow branch of Callback, after _currentAirflow has been
        /// updated, so handlers can read CurrentAirflow directly.
        /// </summary>
        protected virtual void OnCurrentAirflowChanged(EventArgs e)
        {
            CurrentAirflowChanged?.Invoke(this, e);
        }
    }


}
