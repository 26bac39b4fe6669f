/*
 * Holds one bendpoint, a day number and a weight, whose two data elements sit under the base
 * address passed to the constructor. Setting BpDay or BpWeight only sends the new value through
 * App.CommunicationManager.SetDataElement. The cached fields change only when TryUpdate later
 * receives a matching data element, which then raises the display-value change. Entered strings
 * are parsed and range-checked before they reach those setters. The display strings read the
 * cached values, shown in weeks unless UseDays is set.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.StandardDays;

namespace API.Mobile.CT3.Model.Management;

public class FlockStandardDataItem : INotifyPropertyChanged, IComparable
{
    public FlockStandardDataItem(IDataElementAddress baseAddress)
    {
        this._baseBaseAddress = baseAddress;

        this._bpDayDataElement = new DataElement(new DataElementAddress(this._baseBaseAddress, Bendpoint.DayNumber));
        this._bpWeightDataElement = new DataElement(new DataElementAddress(this._baseBaseAddress, Bendpoint.Weight));
    }

    private int _bpDay;
    public int BpDay {
        get { return this._bpDay; }
        set {
            // The setter never writes _bpDay; only the value read back through TryUpdate does.
            // Assigning the same new day twice before that echo arrives sends it twice.
            if (value == this._bpDay) { return; }

            this._bpDayDataElement.Value = BitConverter.GetBytes(value);
            App.CommunicationManager.SetDataElement(this._bpDayDataElement);
            this.EnteredDayWeekValue = "";
        }
    }

    public int BpWeek {
        // Integer division truncates: if DaysPerWeek is 7, day 20 gives week 2.
        get { return this.BpDay / Constants.DaysPerWeek; }
    }

    IDataElementAddress _baseBaseAddress;
    private readonly IDataElement _bpWeightDataElement;
    private readonly IDataElement _bpDayDataElement;

    private double _bpWeight;
    public double BpWeight {
        get { return this._bpWeight; }
        set {
            // Values closer than double.Epsilon count as equal. The weight is converted to system
            // units before sending, while the cached value stays in UI units.
            if (Math.Abs(value - this._bpWeight) < double.Epsilon) { return; }

            this._bpWeightDataElement.Value = BitConverter.GetBytes(UnitConverter.ConvertWeightToSystem(value));
            App.CommunicationManager.SetDataElement(this._bpWeightDataElement);
            this.EnteredStandardValue = "";
        }
    }


    private bool _useDays;
    public bool UseDays {
        get { return this._useDays; }
        set {
            if (this._useDays == value) { return; }
            this._useDays = value;
        }
    }
    

    public int CompareTo(object obj)
    {
        // Orders items by BpDay ascending. Null, or any object that is not a
        // FlockStandardDataItem, compares as equal (0).
        var other = obj as FlockStandardDataItem;
        int answer = 0;
        if (other == null) { return answer; }

        if (other.BpDay > this.BpDay) {
            answer = -1;
        }
        else if (other.BpDay < this.BpDay) {
            answer = 1;
        }

        return answer;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private int _listIndex;
    public int LineNumber {
        get { return this._listIndex; }
        set {
            if (this._listIndex == value) { return; }
            this._listIndex = value;
            // LineNumber is the only property here whose own setter raises PropertyChanged.
            this.OnPropertyChanged("LineNumber");
        }
    }


    public void TryUpdate(IDataElement dataElement)
    {
        IDataElementAddress addr = dataElement.Address;
        // The day address is checked first and returns on a match, so one element updates at most
        // one field.
        if (DataElementAddress.AreEqual(addr, this._bpDayDataElement.Address, use0Index: false)) {
            // Writes the field directly rather than through the BpDay setter, so nothing is sent
            // back to the communication manager.
            this._bpDay = BitConverter.ToInt32(dataElement.Value, 0);
            this.OnPropertyChanged("DayWeekDisplayValue");
            return;
        }

        if (DataElementAddress.AreEqual(addr, this._bpWeightDataElement.Address, use0Index: false)) {
            // Reads an unsigned 32-bit value and converts it to UI units, the reverse of the
            // BpWeight setter.
            this._bpWeight = UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
            this.OnPropertyChanged("StandardDisplayValue");
        }
    }

    public string EnteredStandardValue {
        set {
            if (string.IsNullOrEmpty(value)) { return; }
            if (!double.TryParse(value, out var newValue)) { return; }
            // Accepts 0 to 9999 inclusive, parsed in the current culture. Empty, unparsable or
            // out-of-range text is ignored without notice.
            if (newValue > 9999 || newValue < 0) { return; }
            this.BpWeight = newValue;
        }
    }

    public string EnteredDayWeekValue {
        set {
            if (string.IsNullOrEmpty(value)) { return; }
            if (!int.TryParse(value, out int newValue)) { return; }
            if (newValue > 999 || newValue < 0) { return; }
            // Week entries are scaled to days: entering 3 in week mode stores 3 × DaysPerWeek,
            // which is 21 if that constant is 7.
            this.BpDay = this.UseDays ? newValue : newValue * Constants.DaysPerWeek;
        }
    }

    public string StandardDisplayValue {
        get {
            // Days 0 and 1000 show a dash instead of the weight. Any other day shows the weight
            // with two decimals.
            return this.BpDay == 0 || this.BpDay == 1000 ? Convert.ToString(" - ", CultureInfo.InvariantCulture) : this.BpWeight.ToString("0.00");
        }
    }

    public string DayWeekDisplayValue {
        get {
            return this.BpDay == 0 || this.BpDay == 1000 ? Convert.ToString(" - ", CultureInfo.InvariantCulture) :
                this.UseDays ? this.BpDay.ToString() : this.BpWeek.ToString();
        }
    }

    private string _displayValue;
    /// <summary>
    /// Raises PropertyChanged for whatever name is given. UseDays raises no notification itself, so
    /// this is one way to refresh DayWeekDisplayValue after UseDays changes.
    /// </summary>
    public void UpdateProperty(string propertyName)
    {
        this.OnPropertyChanged(propertyName);
    }

    protected virtual void OnPropertyChanged(string propertyName)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
