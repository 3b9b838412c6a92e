// Stand-in for the host's decorator exceptions (VALNEVIK.Huxley.UI.Decorators.Exceptions).
using System;

namespace VALNEVIK.Huxley.UI.Decorators.Exceptions
{
    /// <summary>Raised by a decorator to abort the operation it decorates.</summary>
    public class DecoratorAbortException : Exception
    {
    }
}
