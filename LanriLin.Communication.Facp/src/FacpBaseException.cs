/*
 * Abstract root for exceptions in this namespace; only derived types can be created, through its
 * protected constructors.
 */
using System;
namespace LanriLin.Communication.Facp
{
    public abstract class FacpBaseException : System.Exception
    {
        protected FacpBaseException()
        {
        }
        /// <summary>
        /// Passes the message and cause to System.Exception, keeping the wrapped error in
        /// InnerException.
        /// </summary>
        protected FacpBaseException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
