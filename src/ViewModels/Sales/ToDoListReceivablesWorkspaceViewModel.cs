/*
 * Registers the To Do List receivables report with the report workspace base. The view and data
 * view model types are supplied as generic arguments. The class adds only a literal name and
 * description, and both constructors end in one base call with null as its third argument.
 */
using System.Collections.Generic;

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
    /// A list of the open receivables from the To Do List.
    /// </summary>
    public class ToDoListReceivablesWorkspaceViewModel : ReportWorkspaceViewModelBase<ToDoListReceivablesView, ToDoListReceivablesDataViewModel>
    {
        #region Constructors

        /// <summary>
        /// Chains to the two-argument constructor with a null context and null parameters.
        /// </summary>
        public ToDoListReceivablesWorkspaceViewModel()
            : this(null, null)
        { }

        /// <summary>
        /// Creates a new instance of a ToDoListReceivablesWorkspaceViewModel with the specified parameters.
        /// </summary>
        public ToDoListReceivablesWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
           : base(context, dataParams, null)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Fixed English text returned on every read, with no localisation lookup.
        /// </summary>
        public override string Name
        {
            get { return "To Do List - Receivables"; }
        }

        public override string Description
        {
            get { return "Displays the list of open receivables from the To Do List Window."; }
        }
        #endregion

    }

}
