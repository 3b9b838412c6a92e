/*
 * Account list report view that clears the company ABN, name, address and email header fields by
 * collapsing them in SetBaseReportFields.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Base;
using VALNEVIK.Huxley.RF.Core.Services.Security;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Properties;
using VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents;
namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	public partial class NewCompanyAccountListView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView
	{
		public NewCompanyAccountListView()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// This override sets no report date or other base field; it only hides the four company
		/// fields.
		/// </summary>
		protected override void SetBaseReportFields()
		{
			this.CompanyABNField.Visibility = System.Windows.Visibility.Collapsed;
			this.CompanyNameField.Visibility = System.Windows.Visibility.Collapsed;
			this.CompanyAddressField.Visibility = System.Windows.Visibility.Collapsed;
			this.CompanyEmailField.Visibility = System.Windows.Visibility.Collapsed;
		}
	}
}
