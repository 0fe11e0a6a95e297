using System;

namespace Telvilor.SiteKeeper.DB.Exceptions
{
    /// <summary>
    /// Raised by the data layer to wrap lower-level failures; callers are told to look at the inner
    /// exception for the actual cause.
    /// </summary>
    public class DBManagerException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="errorMessage"></param>
        public DBManagerException(string errorMessage) : base(errorMessage)
        {
        }

        /// <summary>
        /// overloaded constructor
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <param name="innerEx"></param>
        public DBManagerException(string errorMessage, Exception innerEx) : base(errorMessage,innerEx)
        {
        }
    }
}
