/*
 * Adds up a decimal selector over every data model item in a grouped collection view, however
 * deeply the groups are nested. It walks the nested groups with an explicit stack rather than
 * recursion.
 */
using System;
using System.Collections;
using System.Windows.Data;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
    public static class CollectionViewGroupExtensions
    {
        public static decimal Sum<TDataModel>(this CollectionViewGroup group, Func<TDataModel, decimal> selector)
            where TDataModel : RFDataModel
        {
            if (group == null || group.Items.Count == 0)
            {
                return decimal.Zero;
            }

            decimal total = default(decimal);
            // Items are summed in stack order, not group order, which does not change the total.
            // Example: items [A=2, subgroup[B=3]] pop the subgroup, push B, then give 3 + 2 = 5.
            var itemStack = new Stack(group.Items);

            while (itemStack.Count > 0)
            {
                object item = itemStack.Pop();

                var subGroup = item as CollectionViewGroup;

                if (subGroup != null)
                {
                    subGroup.Items.ForEach(x => itemStack.Push(x));
                    continue;
                }

                // Items that are neither groups nor TDataModel add nothing.
                if (!(item is TDataModel))
                {
                    continue;
                }

                var dataModelItem = (TDataModel) item;
                total += selector.Invoke(dataModelItem);
            }

            return total;
        }
    }
}
