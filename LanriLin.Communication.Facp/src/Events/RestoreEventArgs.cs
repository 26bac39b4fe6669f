/*
 * Collects the bytes of a restore request, which can arrive as several chunks, and hands them to
 * handlers as one array. The first chunk comes with the constructor and later ones through
 * AddData, which code inside the assembly must call before the handlers read Data. Handlers report
 * the outcome through Response.
 */
using System;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Events
{
    public class RestoreEventArgs : EventArgs
    {
        private readonly UInt32 _filter;
        private readonly List<byte[]> _dataList = new List<byte[]>();
        private readonly RestoreResponse _response = new RestoreResponse();

        internal RestoreEventArgs(UInt32 filter, byte[] data)
        {
            _filter = filter;
            _dataList.Add(data);
        }

        public UInt32 Filter => _filter;
        /// <summary>
        /// Concatenates all chunks in the order they were added into a new array on every read, so
        /// each read costs a full copy. For example, chunks of 3 and 2 bytes give a 5-byte array in
        /// which the second chunk starts at index 3.
        /// </summary>
        public byte[] Data
        {
            get
            {
                byte[] data = null;

                int length = 0;
                int start = 0;
                foreach (byte[] x in _dataList)
                    length += x.Length;
                data = new byte[length];
                foreach (byte[] x in _dataList)
                {
                    Buffer.BlockCopy(x, 0, data, start, x.Length);
                    start += x.Length;
                }

                return data;
            }
        }

        /// <summary>
        /// Appends a further chunk after those already held; the chunk is stored by reference, not
        /// copied.
        /// </summary>
        internal void AddData(byte[] data)
        {
            _dataList.Add(data);
        }

        public RestoreResponse Response => _response;
    }
}
