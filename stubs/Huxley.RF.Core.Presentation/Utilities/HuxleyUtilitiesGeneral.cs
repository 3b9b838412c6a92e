// Stand-in for the host's general-purpose helpers (VALNEVIK.Huxley.Utilities.General).
using System.Collections;
using System.Linq;

namespace VALNEVIK.Huxley.Utilities.General
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Whether two values are the same: equal values, or two sequences (other than strings) with
        /// equal items in the same order.
        /// </summary>
        public static bool IsSame(this object value, object other)
        {
            if (Equals(value, other))
            {
                return true;
            }

            var sequence = value as IEnumerable;
            var otherSequence = other as IEnumerable;
            if (sequence == null || otherSequence == null || value is string || other is string)
            {
                return false;
            }

            return sequence.Cast<object>().SequenceEqual(otherSequence.Cast<object>());
        }
    }
}
