/*
 * Event data for a backup request; a handler reports its outcome through the Response object these
 * args create and keep.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class BackupEventArgs : EventArgs
    {
        private readonly BackupResponse _response = new BackupResponse();

        internal BackupEventArgs()
        {
        }

        public BackupResponse Response => _response;
    }
}
