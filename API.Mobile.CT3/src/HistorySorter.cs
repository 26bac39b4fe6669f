/*
 * Keeps sort keys on a circular history list in order, newest first, from a write index that
 * arrives as a subscribed data element. SubscribeIndex registers ValueChangedEvent with the
 * communication manager. Each update for the matching address decodes a 32-bit index and renumbers
 * the list. HistoryList must be set before an update or InitSort, or no keys are assigned.
 * InitSort reapplies the last index received, which starts at 0.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3
{
    internal class HistorySorter
    {
        IDataElementAddress _address;
        List<IHistoryItem> _historyList;

        int _historyIndex;

        public List<IHistoryItem> HistoryList
        {
            set => this._historyList = value;
        }

        public HistorySorter(IDataElementAddress address)
        {
            _address = address;
        }

        public async Task SubscribeIndex()
        {
            if (_address != null && App.FACPClient != null)
            {
                await App.CommunicationManager.Subscribe(_address, ValueChangedEvent, false);
            }
        }

        public async Task UnsubscribeIndex()
        {
            if (_address != null && App.FACPClient != null)
            {
                await App.CommunicationManager.Unsubscribe(_address, ValueChangedEvent, false);
            }
        }


        protected void ValueChangedEvent(IDataElement value, bool first, bool last)
        {
            if (DataElementAddress.AreEqual(value.Address, _address, false))
            {
                _historyIndex = BitConverter.ToInt32(value.Value, 0);
                UnrollList(_historyIndex);
            }
        }

        public void InitSort()
        {
           UnrollList(_historyIndex);
        }

        /// <summary>
        /// Walks backwards from the slot before index, wrapping at zero, and gives keys 1 to Count.
        /// For example, with Count 4 and index 2, slots 1, 0, 3 and 2 get keys 1, 2, 3 and 4, and
        /// the loop stops when it reaches end again. An index larger than Count is first reduced by
        /// the modulo.
        /// </summary>
        private void UnrollList(int index)
        {
            int j = 1;
            if (_historyList != null && _historyList.Count > 0)
            {
                index %= _historyList.Count;
                int end = index;
                do
                {
                    if (index == 0)
                    {
                        index = _historyList.Count - 1;
                    }
                    else
                    {
                        index--;
                    }
                    _historyList[index].SortKey = (uint)j;
                    j++;
                } while (end != index);
            }
        }
    }
}
