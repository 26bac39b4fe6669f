using System;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.Programs
{
    public class ProgramsViewModel : INotifyPropertyChanged
    {
        private uint _ProgramNumber;
        private string _ProgramName;
        private bool _InUse;
        #region Events

        /// <summary>
        /// PropertyChanged event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Programs list view constructor
        /// </summary>
        /// <param name="ProgramNumber">Program number</param>
        /// <param name="ProgramName">Program name</param>
        /// <param name="InUse">Whether the program is in use</param>
        public ProgramsViewModel(uint ProgramNumber, String ProgramName, bool InUse)
        {
            _ProgramNumber = ProgramNumber;
            _ProgramName = ProgramName;
            _InUse = InUse;
        }

        public uint ProgramNumber
        {
            get
            {
                // Stored numbers count from zero and are shown from one, so a stored 0 reads as 1;
                // uint.MaxValue wraps to 0 unless checked arithmetic is on.
                return _ProgramNumber+1;  
            }
            set
            {
                // Removes the one the getter adds before storing, and raises the change only when
                // the stored value differs.
                if (value - 1 != _ProgramNumber)
                {
                    _ProgramNumber = value - 1;
                    OnPropertyChanged("ProgramNumber");
                }
            }
        }

        public string ProgramName
        {
            get
            {
                return _ProgramName;
            }
            set
            {
                // String != compares text, so assigning an equal string raises no change.
                if (value != _ProgramName)
                {
                    _ProgramName = value;
                    OnPropertyChanged("ProgramName");
                }
            }
        }

        public bool InUse
        {
            get
            {
                return _InUse;
            }
            set
            {
                if (value != _InUse)
                {
                    _InUse = value;
                    OnPropertyChanged("InUse");
                }
            }
        }



        /// <summary>
        /// PropertyChanged function handler
        /// </summary>
        /// <param name="propertyName">Name of the property changed</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        override public string ToString()
        {
            // Uses the stored zero-based number, not the shown one, and writes "-" for a null
            // name.
            return String.Format("{0}\t{1}\t{2}", _ProgramName == null ? "-" : _ProgramName, _ProgramNumber, _InUse);
        }
    }
}
