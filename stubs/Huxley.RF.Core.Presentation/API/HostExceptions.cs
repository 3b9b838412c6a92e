// Stand-in for the host's data exceptions (VALNEVIK.Huxley.API).
using System;

namespace VALNEVIK.Huxley.API
{
    /// <summary>Error raised by the host's data layer, with the host's error code.</summary>
    public class BrivodexDataException : Exception
    {
        public int ExceptionCode { get; set; }
    }

    /// <summary>The requested data does not exist.</summary>
    public class BrivodexDataNotFoundException : BrivodexDataException
    {
    }
}
