/*
 * Serves one of two To Do List order reports and picks its name and description from the
 * "EventType" entry in the data parameters. The constructor keeps those parameters in a private
 * field as well as passing them to the base. GetReportParameter reads typed values from that
 * field, with a default. An EventType of Invoice, or no entry at all, gives the shipping texts;
 * any other value gives the receiving texts.
 */
using System.Collections.Generic;

using VALNEVIK.Huxley.API.Enums;

using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.Presentation.Services;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Sales;
using VALNEVIK.Huxley.RF.Reports.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Views.Sales;
using VALNEVIK.Huxley.RF.Resources.Utilities;
using VALNEVIK.Huxley.UI.Framework.Controls.Editors;
using VALNEVIK.Huxley.UI.Framework.Utilities.Telemetry.Report;

namespace VALNEVIK.Huxley.RF.Reports.ViewModels.Sales
{
    /// <summary>
    /// A list of the orders to be shipped or received from the To Do List.
    /// </summary>
    public class ToDoListOrdersWorkspaceViewModel : ReportWorkspaceViewModelBase<ToDoListOrdersView, ToDoListOrdersDataViewModel>
    {
        /// <summary>
        /// Null when the instance is built with the parameterless constructor, in which case every
        /// lookup returns its default.
        /// </summary>
        private readonly RFDataParameterCollection _dataParams;

        public const string ShippingName = "To Do List - Orders To Be Shipped";
        public const string ShippingDescription = "Displays the list of sales orders from the To Do List Window.";

        public const string ReceivingName = "To Do List - Orders To Be Received";
        public const string ReceivingDescription = "Displays the list of purchase orders from the To Do List Window.";

        #region Methods
        public T GetReportParameter<T>(string key, T defaultValue)
        {
            object value;

            // A present key is cast straight to T, so a stored value of a different type throws
            // instead of falling back to the default.
            return _dataParams != null && _dataParams.TryGetValue(key, out value)
                       ? (T)value
                       : defaultValue;
        }
        #endregion  

        #region Constructors

        /// <summary>
        /// Leaves _dataParams null, so Name and Description give the shipping texts.
        /// </summary>
        public ToDoListOrdersWorkspaceViewModel()
            : this(null, null)
        { }

        /// <summary>
        /// Creates a new instance of a ToDoListOrdersWorkspaceViewModel with the specified parameters.
        /// </summary>
        public ToDoListOrdersWorkspaceViewModel(IRFServiceContext context, RFDataParameterCollection dataParams)
           : base(context, dataParams, null)
        {
           _dataParams = dataParams;
        }

        #endregion

        #region Properties

        public override string Name
        {
            get 
            { 
              // For example, no EventType entry returns the Invoice default and so ShippingName,
              // while a stored non-Invoice event type returns ReceivingName.
              if(GetReportParameter<BusinessEventOfType>("EventType", BusinessEventOfType.Invoice) != BusinessEventOfType.Invoice)
              {
                 return ReceivingName;
              }
               return ShippingName;
            }
            
        }

        public override string Description
        {
            get {
              // Same test as Name, so the name and the description always describe the same list.
              if(GetReportParameter<BusinessEventOfType>("EventType", BusinessEventOfType.Invoice) != BusinessEventOfType.Invoice)
              {
                  return ReceivingDescription;
              }
              return ShippingDescription; 
            }
        }
        #endregion


    }

}
