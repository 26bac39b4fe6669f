/*
 * Describes one transaction by id and type, with its result and the data elements attached to it.
 * Unlike the request args, it can be constructed publicly and its Result can be written by anyone.
 * Elements can be added only through AddDataElements inside the assembly; outside code sees them
 * through a read-only view.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Managers
{
    public class TransactionInfoEventArgs : EventArgs
    {
        private readonly UInt32 _id;
        private readonly UInt32 _type;
        private TransactionResult _result;
        private readonly List<IDataElement> _dataElements = new List<IDataElement>();

        public TransactionInfoEventArgs(UInt32 id, UInt32 type)
        {
            _id = id;
            _type = type;
        }

        public uint Id { get => _id; }
        public uint Type { get => _type; }
        public TransactionResult Result { get => _result; set => _result = value; }
        /// <summary>
        /// Each read wraps the live list in a new read-only view without copying it, so elements
        /// added later also appear in views taken earlier.
        /// </summary>
        public ReadOnlyCollection<IDataElement> DataElements => new ReadOnlyCollection<IDataElement>(_dataElements);
        #region Internal Methods

        /// <summary>
        /// Appends the given elements after any already held, keeping their order; duplicates are
        /// not filtered out.
        /// </summary>
        internal void AddDataElements(IEnumerable<IDataElement> dataElements)
        {
            _dataElements.AddRange(dataElements);
        }

        #endregion
    }
}
