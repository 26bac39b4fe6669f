/*
 * Holds what a backup handler reports: a result code and the backup bytes. Data stays null and
 * Result keeps its enum default until a handler sets them.
 */
using LanriLin.Communication.Facp.Messages;

namespace LanriLin.Communication.Facp.Events
{
    public class BackupResponse
    {
        private BackupRestoreResult _result;
        private byte[] _data;

        internal BackupResponse()
        {
        }

        public BackupRestoreResult Result { get => _result; set => _result = value; }
        public byte[] Data { get => _data; set => _data = value; }
    }
}
