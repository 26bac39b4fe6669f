using System;

namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// Event arguments for the OnUnrecoverableFailure event.
    /// </summary>
    public class UnrecoverableFailureEventArgs : EventArgs
    {
        private Exception _exception;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="e"></param>
        public UnrecoverableFailureEventArgs(Exception e)
        {
            // The exception is stored as given. Null is accepted and reaches handlers unchanged.
            _exception = e;
        }

        /// <summary>
        /// The exception that prompted the UnrecoverableFailureEvent.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return _exception;
            }
        }
    }
}
