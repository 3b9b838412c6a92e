/*
 * Report view with no behaviour of its own beyond loading its XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using VALNEVIK.Huxley.RF.Core.Presentation.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
namespace VALNEVIK.Huxley.RF.Reports.Views.Accounts
{
	public partial class UserAuditSummaryView : VALNEVIK.Huxley.RF.Reports.Views.Base.ReportView
	{
		public UserAuditSummaryView()
		{
			this.InitializeComponent();
		}
	}
}
