/*
 * Defines a two-level, serializable exception hierarchy for connection errors: a common base
 * derived from ApplicationException and an IP-specific subclass, whose constructors pass the
 * message and optional inner exception straight up the chain.
 */
using System;
using System.Linq;

namespace Telvilor.KNet.Connectivity.Exceptions
{
    /// <summary>
    /// Base of all connection exceptions
    /// </summary>
    [Serializable]
    public class KNetConnectionExceptionBase : ApplicationException
    {
        public KNetConnectionExceptionBase(string errorMessage)
            : base(errorMessage)
        {
        }

        /// <summary>
        /// Keeps the underlying cause as InnerException so handlers catching the base still see the
        /// original failure.
        /// </summary>
        public KNetConnectionExceptionBase(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx)
        {
        }
    }
    
    /// <summary>
    /// Exception from IP connection module
    /// </summary>
    [Serializable]
    public class KNetIPConnectionException : KNetConnectionExceptionBase
    {
        public KNetIPConnectionException(string errorMessage)
            : base(errorMessage)
        {   
        }

        /// <summary>
        /// Lets IP errors wrap a lower-level exception while remaining catchable as the base type.
        /// </summary>
        public KNetIPConnectionException(string errorMessage, Exception innerEx)
            : base(errorMessage, innerEx)
        {
        }
    }
}
