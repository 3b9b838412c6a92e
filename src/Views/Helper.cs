namespace VALNEVIK.Huxley.RF.Reports.Views
{
    using System;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Data;

    /// <summary>
    /// Special helper function for grouping calculations as CVG does not have abilities like this
    /// Not in the form of static aggrigation agrigator classes as it is not memory efficient.
    /// Also in CVG there is no accessor to use to grab gat bottom level.
    /// </summary>
    internal static class Helper
    {
        private static string _CurrencyDecimalSeparator;
        public static string CurrencyDecimalSeparator
        {
            get
            {
                // Read once from the culture of the thread that first asks. Later culture changes
                // are not picked up.
                if (_CurrencyDecimalSeparator == null)
                {
                    _CurrencyDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
                }
                return _CurrencyDecimalSeparator;
            }
        }

        /// <summary>
        /// Calculates the sum.
        /// </summary>
        /// <param name="grp">The grp.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>
        /// returns double of the CVG items summed.
        /// </returns>
        public static double CalcSum(CollectionViewGroup grp, /* <---- please note Not CollectionViewGroupInternal. .This is to ensure top row summary totals is also valid. */ string fieldName)
        {
            // Only bottom-level groups hold data items. Higher levels hold subgroups and are
            // totalled recursively.
            if (grp.IsBottomLevel == true)
            {
                var indirections = fieldName.Split('.');
                bool directProperty = indirections.Length == 0;

                double total = 0;
                foreach (object obj in grp.Items)
                {
                    Type objType = obj.GetType();
                    var field = obj;

                    if (directProperty)
                    {
                        field = objType.GetProperty(fieldName).GetValue(field, null);
                    }
                    else
                    {
                        // A dotted name walks nested properties. For example, "Order.Amount" reads
                        // Order, then reads Amount from its value.
                        foreach (string fld in indirections)
                        {
                            // Get the property of the object
                            field = objType.GetProperty(fld).GetValue(field, null);

                            // A null property ends the walk, so the item adds 0
                            if (field != null)
                            {
                                // Get the type of the next property, so we'll get and set child properties if need be
                                objType = field.GetType();
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    // A null value or text that does not parse adds 0. Parsing uses the current
                    // culture, so "12.5" gives 12.5 where "." is the decimal separator, and "n/a"
                    // gives 0.
                    double fieldVal = !Equals(field, null) ? double.TryParse(field.ToString(), out fieldVal) ? fieldVal : 0 : 0;
                    total += fieldVal;
                }

                return total;
            }
            else
            {
                //// recursive
                double total = 0;
                foreach (object grp_ in grp.Items)
                {
                    // Each item of a non-bottom group is a subgroup, so the group total is the sum
                    // of its subgroups' totals.
                    total += CalcSum(grp_ as CollectionViewGroup, fieldName);
                }

                return total;
            }
        }

        /// <summary>
        /// Gets the CVG bottom level.
        /// </summary>
        /// <param name="cvg">The CVG.</param>
        /// <returns>returns instance of a bottom level CVG</returns>
        public static CollectionViewGroup GetCVGBottomLevel(CollectionViewGroup cvg)
        {
            if (cvg.IsBottomLevel)
            {
                return cvg;
            }
            else if (cvg.Items != null && cvg.Items.Count > 0)
            {
                // Follows only the first subgroup at each level. It returns null when a group has
                // no items.
                var first = cvg.Items[0] as CollectionViewGroup;
                return GetCVGBottomLevel(first);
            }

            return null;
        }
    }
}
