/*
 * Fiscal period entry that pairs a calendar month number, its position in the financial year and a
 * display label such as a month name. Equality and hashing cover all three fields, so separately
 * built items that match on all three compare equal. ToString returns the label for combo box
 * display.
 */
using System;
using System.Runtime.CompilerServices;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class FiscalPeriodFilterItem : IEquatable<FiscalPeriodFilterItem>
    {     
        public int Month { get; set; }
        public int Period { get; set; }
        public string PeriodString { get; set; }

        public override string ToString()
        {
            return PeriodString;
        }

        public bool Equals(FiscalPeriodFilterItem other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Static object.Equals compares the labels and treats two null labels as equal.
            return other.Month == Month && other.Period == Period && Equals(other.PeriodString, PeriodString);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type check keeps derived-type instances unequal to this type, which keeps
            // equality symmetric.
            if (obj.GetType() != typeof (FiscalPeriodFilterItem))
            {
                return false;
            }
            return Equals((FiscalPeriodFilterItem) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same three fields as Equals, with a null label adding 0; unchecked lets
                // the multiply by 397 wrap on overflow.
                var hashCode = Month;
                hashCode = (hashCode*397) ^ Period;
                hashCode = (hashCode*397) ^ (PeriodString != null ? PeriodString.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Static object.Equals handles null operands before it reaches the overridden Equals.
        /// </summary>
        public static bool operator ==(FiscalPeriodFilterItem left, FiscalPeriodFilterItem right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(FiscalPeriodFilterItem left, FiscalPeriodFilterItem right)
        {
            return !Equals(left, right);
        }

        
    }
}
