/*
 * Holds the single result code of a restore operation, written as one 32-bit value and read back
 * by the parsing constructor. CheckErrors maps that code to an exception.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class RestoreResponse : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32); //Result

        private BackupRestoreResult _result;

        internal RestoreResponse(BackupRestoreResult result) : base(FixedPayloadLength)
        {
            int offset = PayloadOffset;
            _result = result;

            Helpers.WriteBytes((UInt32)_result, Data, ref offset);
        }

        internal RestoreResponse(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;
            _result = (BackupRestoreResult)Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get { return MessageType.RestoreResponse; }
        }

        /// <summary>
        /// TransactionsInProgress and InvalidData each throw their own exception, and Success
        /// returns. Any unrecognized code throws InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case BackupRestoreResult.TransactionsInProgress:
                    throw new TransactionsInProgressException();
                case BackupRestoreResult.InvalidData:
                    throw new InvalidBackupDataException();
                case BackupRestoreResult.Success:
                    return;

                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
