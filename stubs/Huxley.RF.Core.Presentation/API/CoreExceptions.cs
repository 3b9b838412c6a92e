// Stand-in for the host's RF API exceptions (VALNEVIK.Huxley.RF.API.Core.Exceptions).
using System;

namespace VALNEVIK.Huxley.RF.API.Core.Exceptions
{
    /// <summary>Error raised by the report framework.</summary>
    public class RFException : Exception
    {
        public RFException(string message)
            : base(message)
        {
        }
    }
}
