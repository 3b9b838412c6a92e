/*
 * Lets the user choose which standard report fields are shown on a report view: company name,
 * address, ABN, email, date and title. The constructor copies each field's current visibility into
 * a check box and collapses the box when the view has no such field. OK writes the boxes back as
 * Visible or Collapsed before closing, while Cancel closes without touching the view.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls;
using VALNEVIK.Huxley.RF.Core.Presentation.Controls.RibbonComponents.Base;
using VALNEVIK.Huxley.RF.API.Core.Services;
using VALNEVIK.Huxley.RF.Resources.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Views.Base.ViewComponents
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required by business")]
    public partial class ReportInsertFieldsDialog : RFRibbonDialogWindow
	{
		/// <summary>
		/// Forwards a null view and a null command service to the internal constructor.
		/// </summary>
		public ReportInsertFieldsDialog()
			: this(null, null)
		{ }

        internal ReportInsertFieldsDialog(ReportView view, IRFCommandService cmdService) : base(cmdService)
        {
            // The check box controls must exist before they are read or set below.
            InitializeComponent();

            View = view;

			// A missing field hides its check box, and OK then skips that field as well.
			if (View.CompanyNameField != null)
			{
				this.chkCompanyName.IsChecked = View.CompanyNameField.Visibility == Visibility.Visible;
			}
			else
			{
				this.chkCompanyName.Visibility = Visibility.Collapsed;
			}

			if (View.CompanyAddressField != null)
			{
				this.chkAddress.IsChecked = View.CompanyAddressField.Visibility == Visibility.Visible;
			}
			else
			{
				this.chkAddress.Visibility = Visibility.Collapsed;
			}

			if (View.CompanyABNField != null)
			{
				this.chkAbn.IsChecked = View.CompanyABNField.Visibility == Visibility.Visible;
			}
			else
			{
				this.chkAbn.Visibility = Visibility.Collapsed;
			}

			if (View.CompanyEmailField != null)
			{
				this.chkEmailAddress.IsChecked = View.CompanyEmailField.Visibility == Visibility.Visible;
			}
			else
			{
				this.chkEmailAddress.Visibility = Visibility.Collapsed;
			}

			if (View.ReportDateField != null)
			{
				this.chkDate.IsChecked = View.ReportDateField.Visibility == Visibility.Visible;
			}
			else
			{
				this.chkDate.Visibility = Visibility.Collapsed;
			}

			if (View.ReportTitleField != null)
			{
				this.chkReportTitle.IsChecked = View.ReportTitleField.Visibility == Visibility.Visible;
			}
			else
			{
				this.chkReportTitle.Visibility = Visibility.Collapsed;
			}
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            // The ABN box takes its caption from localised text. When the key has no text, the box
            // is hidden even if the view has the field.
            string abnStr = RFLocalisationUtil.GetRFLocalisedText("Report_Common_ABN_Text");
            if (!string.IsNullOrEmpty(abnStr))
            {
                this.chkAbn.Content = abnStr;
            }
            else
            {
                this.chkAbn.Visibility = Visibility.Collapsed;
            }
        }

		/// <summary>
		/// The view whose field visibilities the dialog reads and writes.
		/// </summary>
		private ReportView View { get; set; }

		/// <summary>
		/// Closing here applies nothing, so every field keeps the visibility it had.
		/// </summary>
		private void OnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void OnOk_Click(object sender, RoutedEventArgs e)
		{
			if(View.CompanyNameField != null)
			{
				// An indeterminate (null) check state counts as unchecked and collapses the field.
				View.CompanyNameField.Visibility = this.chkCompanyName.IsChecked.HasValue && this.chkCompanyName.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
			}

			if(View.CompanyAddressField != null)
			{
				View.CompanyAddressField.Visibility = this.chkAddress.IsChecked.HasValue && this.chkAddress.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
			}

			if (View.CompanyABNField != null)
			{
				View.CompanyABNField.Visibility = this.chkAbn.IsChecked.HasValue && this.chkAbn.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
			}

		    if (View.CompanyEmailField != null)
		    {
		        View.CompanyEmailField.Visibility = this.chkEmailAddress.IsChecked.HasValue && this.chkEmailAddress.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
		    }

			if (View.ReportDateField != null)
			{
				View.ReportDateField.Visibility = this.chkDate.IsChecked.HasValue && this.chkDate.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
			}

			if (View.ReportTitleField != null)
			{
				View.ReportTitleField.Visibility = this.chkReportTitle.IsChecked.HasValue && this.chkReportTitle.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
			}
			
			Close();
		}
	}
}
