using VALNEVIK.Huxley.RF.API.Core.Models;

using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// A report on the dollar sales, quantities etc by item within a date range.
    /// </summary>
    public class ItemSaleDetailWorkspaceViewModel : ReportWorkspaceViewModelBase<ItemSaleDetailListView, ItemSaleDetailDataViewModel>
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor; null context and parameters go to the main constructor.
        /// </summary>
        public ItemSaleDetailWorkspaceViewModel()
            : this(null, null)
        { }

        /// <summary>
        /// Creates a new instance of a ItemSaleDetailWorkspaceViewModel with the specified parameters.
        /// </summary>
        public ItemSaleDetailWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParameters)
           : base(context, dataParameters, null)
        {
        }

        #endregion

        #region Properties

        public override string Name
        {
            // Inline title, not localised.
            get { return "Sales [Item Detail]"; }
        }

        public override string Description
        {
            // Shows one line per sale for each selected item, limited to a date range.
            get { return "Displays the quantity and sale amount on a sale by sale basis for selected items within a date range."; }
        }
        #endregion

    }

}
