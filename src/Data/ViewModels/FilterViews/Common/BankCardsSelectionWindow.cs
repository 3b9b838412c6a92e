/*
 * Reuses the card picker from CardsSelectionWindow and changes only the grid layout to three
 * columns: card name, card identifier and type name. The column list is built on the first read of
 * Columns, and the same list instance is returned after that.
 */
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class BankCardsSelectionWindow : CardsSelectionWindow
    {
        private List<ColumnInfo> _columns;

        public BankCardsSelectionWindow()
        {
        }

        public BankCardsSelectionWindow(IEnumerable<int> preSelectedIds) : base(preSelectedIds)
        {
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                // DataProperty values are plain strings naming properties on the row items, so the
                // compiler does not check them. Any rename of those row-model properties must be
                // copied here by hand.
                if (_columns == null)
                {
                    _columns = new List<ColumnInfo>
                    {
                        new ColumnInfo
                        {
                            HeaderText = "Name",
                            DataProperty = "CardName"
                        },
                        new ColumnInfo
                        {
                            HeaderText = "Card ID",
                            DataProperty = "Identifier"
                        },
                        new ColumnInfo
                        {
                            HeaderText = "Type",
                            DataProperty = "TypeName"
                        }
                    };
                }

                return _columns;
            }
        }
    }
}
