/*
 * Holds the outcome a restore handler sets; Result keeps its enum default until assigned.
 */
using LanriLin.Communication.Facp.Messages;

namespace LanriLin.Communication.Facp.Events
{
    public class RestoreResponse
    {
        private BackupRestoreResult _result;

        internal RestoreResponse()
        {
        }

        public BackupRestoreResult Result { get => _result; set => _result = value; }
    }
}
