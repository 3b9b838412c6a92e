using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Presentation;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Cards;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// A report on the dollar sales by month for each customer over the current and previous financial years.
    /// </summary>
    public class SalesHistoryCustomerWorkspaceViewModel : CardHistoryWorkspaceViewModel<SalesHistoryCustomerView, SaleHistoryCustomerDataViewModel>
    {
        #region Constructors
        /// <summary>
        /// Parameterless constructor; null context and parameters go to the main constructor.
        /// </summary>
        public SalesHistoryCustomerWorkspaceViewModel()
                : this(null, null)
        { }

        /// <summary>
        /// Creates a new instance of a SalesHistoryCustomerWorkspaceViewModel with the specified parameters.
        /// </summary>
        public SalesHistoryCustomerWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
           : base(context, dataParameters)
        { }
        #endregion

        #region Properties
        public override string Name
        {
            // Inline title, not localised.
            get { return "Sales History by Customer"; }
        }

        public override string Description
        {
            // Monthly totals per customer over the current and previous financial years; the
            // description says the layout is meant for use in Excel.
            get { return "Displays the total dollar sales, by month for the current and previous financial years, for each customer - for use with Excel"; }
        }
        #endregion
    }

}
