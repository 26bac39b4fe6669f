using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of an airflow curve. Only the address constructor creates the data elements,
    /// so TryUpdate needs an instance built with a base address.
    /// </summary>
    public class CurvesAirflowEntry : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Bendpoint Number
        /// </summary>
        private int _BPNumber;
        /// <summary>
        /// Day Data Elemnt
        /// </summary>
        private DataInt _BPDay;
        /// <summary>
        /// BP Data Elements
        /// </summary>
        private DataUInt _BPLow, _BPHigh;
       

        /// <summary>
        /// Day Data Element
        /// </summary>
        private readonly IDataElement _BPDayDataElement;

        /// <summary>
        /// BP Data Elements
        /// </summary>
        private readonly IDataElement _BPLowDataElement,_BPHighDataElement;

        /// <summary>
        /// The index taken from the base address.
        /// </summary>
        private int _index;


        /// <summary>
        /// Backing variable for BPL value.
        /// </summary>
        private string _bPLowText;

        /// <summary>
        /// Backing variable for BPH value.
        /// </summary>
        private string _bPHighText;

        /// <summary>
        /// Backing variable for BP Day value.
        /// </summary>
        private string _bPDayText;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Empty constructor
        /// </summary>
        public CurvesAirflowEntry()
        {
        }


        /// <summary>
        /// Address constructor. Use this to create a bendpoint for the given base address.
        /// </summary>
        /// <param name="baseAddress"></param>
        public CurvesAirflowEntry(IDataElementAddress baseAddress)
        {
            _BPDayDataElement = new DataElement(new DataElementAddress(baseAddress, HouseClimate.CurveAirflow.Bendpoint.DayNumber));
            _BPLowDataElement = new DataElement(new DataElementAddress(baseAddress, HouseClimate.CurveAirflow.Bendpoint.MinFlow));
            _BPHighDataElement = new DataElement(new DataElementAddress(baseAddress, HouseClimate.CurveAirflow.Bendpoint.MaxFlow));

            // The index comes from the fourth entry of the base address, so that address must have
            // at least four entries.
            _index = baseAddress[3].Index;


            // Values start at zero. The text properties stay null until an update for that element
            // arrives.
            _BPDay = new DataInt(0, _BPDayDataElement, UnitType.Unitless);
            _BPHigh = new DataUInt(0, _BPHighDataElement, UnitType.AirflowUnit);
            _BPLow = new DataUInt(0, _BPLowDataElement, UnitType.AirflowUnit);
        }


        /// <summary>
        /// The number of this bendpoint.
        /// </summary>
        public int BPNumber
        {
            get { return _BPNumber; }
            set
            {
                if (value != _BPNumber)
                {
                    _BPNumber = value;
                    OnPropertyChanged("BPNumber");
                }
            }
        }

        /// <summary>
        /// Index getter
        /// </summary>
        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// BPDay as DataInt
        /// </summary>
        public DataInt BPDay
        {
            get { return _BPDay; }
        }

        /// <summary>
        /// BPL as Datanumber
        /// </summary>
        public DataUInt BPLow
        {
            get { return _BPLow; }
        }

        /// <summary>
        /// Gets the BPDay day text.
        /// </summary>
        public string BPDayText
        {
            get { return _bPDayText; }
            set { _bPDayText = value; }
        }

        /// <summary>
        /// Gets the BPL low text.
        /// </summary>
        public string BPLowText
        {
            get { return _bPLowText; }
            set { _bPLowText = value; }
        }


        /// <summary>
        /// Gets the BPH  high text.
        /// </summary>
        public string BPHighText
        {
            get { return _bPHighText; }
            set { _bPHighText = value; }
        }

        /// <summary>
        /// BPH as Datanumber
        /// </summary>
        public DataUInt BPHigh
        {
            get { return _BPHigh; }
        }

        ///<summary>
        ///Trys to update a value.
        ///</summary>
        ///<param name="value">
        ///data set to try updates
        ///</param>
        public void TryUpdate(IDataElement value)
        {
            // Updates whose address matches none of the three elements are ignored, so a whole
            // data set can be passed in element by element.
            var updateAddress = value.Address;

            //Bendpoint data
            if (DataElementAddress.AreEqual(updateAddress, _BPDayDataElement.Address))
            {
                // Reads the first four bytes in host byte order. BitConverter throws if the
                // payload is shorter than four bytes.
                _BPDay.SetValue(BitConverter.ToInt32(value.Value,0));
                // A day of 0 or of 1000 and above is treated as unset and shown as "-". Negative
                // days are shown as numbers.
                if (_BPDay.GetValue() == 0|| _BPDay.GetValue() >= 1000)
                {
                    _bPDayText = "-";
                }
                else
                {
                    _bPDayText = _BPDay.ToString();
                }
                // This is raised on every matching update, even when the text is unchanged.
                OnPropertyChanged(nameof(BPDayText));
            }
            else if (DataElementAddress.AreEqual(updateAddress, _BPLowDataElement.Address))
            {
                var tempValue = BitConverter.ToUInt32(value.Value, 0);
                _BPLow.SetValue(UnitConverter.ConvertAirflowToUI(tempValue));
                if(tempValue > 150000000)
                {
                    _bPLowText = "-";
                }
                else
                {
                    _bPLowText = _BPLow.ToString();
                }
                OnPropertyChanged(nameof(BPLowText));
            }
            else if (DataElementAddress.AreEqual(updateAddress, _BPHighDataElement.Address))
            {
                var tempValue = BitConverter.ToUInt32(value.Value, 0);
                // BPHigh holds the value after UI unit conversion.
                _BPHigh.SetValue(UnitConverter.ConvertAirflowToUI(tempValue));
                // The unset check uses the raw controller value, not the converted one. For
                // example, 150000001 shows "-".
                if(tempValue > 150000000)
                {
                    _bPHighText = "-";
                }
                else
                {
                    _bPHighText = _BPHigh.ToString();
                }
                OnPropertyChanged(nameof(BPHighText));
            }
        }

        /// <summary>
        /// OnPropertyChanged handler
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the handler once, so an unsubscribe between the
            // check and the call cannot cause a null invocation.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
