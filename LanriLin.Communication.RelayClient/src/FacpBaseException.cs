/*
 * Abstract exception base that derived types construct either empty or with a message and an inner
 * cause.
 */
using System;

namespace LanriLin.Communication.RelayClient;
public abstract class FacpBaseException : Exception {
    protected FacpBaseException() {
    }
    protected FacpBaseException(string message, Exception innerException) : base(message, innerException) {
    }
}
