/*
 * Carries one fragment of backup data together with a backup result code. The sending constructor
 * writes the result, the data size and the data bytes after the fragment word that
 * BaseFragmentMessage places at offset 12. The receiving constructor decodes only the result and
 * the size, and leaves the bytes in the message until GetData copies them out. CheckErrors turns
 * any result other than Success into an exception.
 */
using System;

namespace LanriLin.Communication.Facp.Messages
{
    internal class BackupResponse
        : BaseFragmentMessage
    {
        /// <summary>
        /// The result word plus the data-size word, which come before the data bytes in the
        /// payload.
        /// </summary>
        private const int FixedPayloadLength = 8;

        private readonly BackupRestoreResult _result;
        private readonly int _dataSize;

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="dataSize"></param>
        /// <param name="buffer"></param>
        /// <param name="dataOffset"></param>
        internal BackupResponse(
            BackupRestoreResult result,
            int dataSize,
            byte[] buffer,
            ref int dataOffset)
            : base(CalculatePayloadLength(dataSize))
        {
            // PayloadOffset is already 16 here: 12 header bytes plus the fragment word. The result
            // lands at 16, the size at 20 and the data from 24, so for dataSize 100 the whole
            // message is 124 bytes.
            int dataIndex = PayloadOffset;

            _result = result;
            _dataSize = dataSize;

            Helpers.WriteBytes((uint)_result, Data, ref dataIndex);
            Helpers.WriteBytes((uint)_dataSize, Data, ref dataIndex);
            // A null source is accepted only for an empty backup; otherwise the constructor throws
            // before dataOffset is touched.
            if (buffer != null)
            {
                Helpers.WriteBytes(buffer, dataOffset, _dataSize, Data, ref dataIndex);
            }
            else if (_dataSize > 0)
            {
                throw new System.ArgumentNullException("data");
            }
            // Advancing the caller's offset lets consecutive responses be filled from one larger
            // source buffer in sequence.
            dataOffset += dataSize;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buffer"></param>
        internal BackupResponse(
            RingBuffer buffer)
            : base(buffer)
        {
            int dataIndex = PayloadOffset;

            // Only the fixed part is decoded; the data bytes stay in Data, and the size comes from
            // the size field, not from the message length.
            _result = (BackupRestoreResult)Helpers.ReadBytesUInt32(Data, ref dataIndex);
            _dataSize = (int)Helpers.ReadBytesUInt32(Data, ref dataIndex);
        }

        private static int CalculatePayloadLength(int dataSize)
        {
            return FixedPayloadLength + dataSize;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="maximumMessageSize"></param>
        /// <returns></returns>
        internal static int CalculateMaximumDataSize(uint maximumMessageSize)
        {
            // HeaderLength resolves to the 16-byte value declared in BaseFragmentMessage, so the
            // data limit is the message size minus 24; a limit of 1024 allows 1000 data bytes.
            return (int)maximumMessageSize - HeaderLength - FixedPayloadLength;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal override MessageType MessageType
        {
            get
            {
                return MessageType.BackupResponse;
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal int DataSize
        {
            get
            {
                return _dataSize;
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="bufferOffset"></param>
        internal void GetData(byte[] buffer, ref int bufferOffset)
        {
            // Data starts after the fragment word and the 8 fixed bytes. bufferOffset is advanced
            // by the copied count, so repeated calls fill a destination buffer piece by piece.
            int dataIndex = PayloadOffset + FixedPayloadLength;
            Helpers.ReadBytes(Data, ref dataIndex, buffer, bufferOffset, _dataSize);
            bufferOffset += _dataSize;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal void CheckErrors()
        {
            // Only Success passes. TransactionsInProgress has its own exception, and every other
            // value is treated as a malformed message.
            switch (_result)
            {
                case BackupRestoreResult.Success:
                    break;
                case BackupRestoreResult.TransactionsInProgress:
                    throw new TransactionsInProgressException();
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
