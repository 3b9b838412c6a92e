/*
 * Selectable financial-year entry that pairs a year, its offset from the current financial year
 * and a display label. Equality and hashing use all three fields, so two separately built items
 * for the same year and label compare equal. ToString returns the label, which is the text a WPF
 * combo box shows for an item that has no template.
 */
using System;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class FinancialYearFilterItem : IEquatable<FinancialYearFilterItem>
    {
        public int Year { get; set; }

        public int YearModifier { get; set; }

        public string YearString { get; set; }

        public override string ToString()
        {
            return YearString;
        }

        public bool Equals(FinancialYearFilterItem other)
        {
            if(ReferenceEquals(null, other))
            {
                return false;
            }
            if(ReferenceEquals(this, other))
            {
                return true;
            }
            // The static object.Equals handles a null label on either side, so two items with null
            // labels still compare equal.
            return other.Year == Year && other.YearModifier == YearModifier && Equals(other.YearString, YearString);
        }

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj))
            {
                return false;
            }
            if(ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type check makes an instance of a derived type never equal to a base
            // instance, which keeps Equals symmetric.
            if(obj.GetType() != typeof (FinancialYearFilterItem))
            {
                return false;
            }
            return Equals((FinancialYearFilterItem) obj);
        }

        /// <summary>
        /// Combines the same three fields that Equals compares, so equal items always hash alike; a
        /// null label adds 0, and unchecked lets the multiply by 397 wrap on overflow instead of
        /// throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Year;
                hashCode = (hashCode*397) ^ YearModifier;
                hashCode = (hashCode*397) ^ (YearString != null ? YearString.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Static object.Equals returns true when both sides are null, false when only one is, and
        /// otherwise calls the overridden Equals.
        /// </summary>
        public static bool operator ==(FinancialYearFilterItem left, FinancialYearFilterItem right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(FinancialYearFilterItem left, FinancialYearFilterItem right)
        {
            return !Equals(left, right);
        }
    }
}
