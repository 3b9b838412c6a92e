/*
 * Control host for the security audit journal's additional filters view.
 */
using System.Windows;
using System.Windows.Controls;
using VALNEVIK.Huxley.RF.API.Core.Presentation.ViewModels;
using VALNEVIK.Huxley.RF.Core.Presentation;
using VALNEVIK.Huxley.RF.Core.Presentation.ViewModels;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.TransactionJournals
{
    
    public partial class TransactionJournalSecurityAuditAdditionalFiltersView : Core.Presentation.ViewModels.AdditionalFilters.CustomControlHost
    {
        public TransactionJournalSecurityAuditAdditionalFiltersView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reports every view index as valid, whatever its contents.
        /// </summary>
        public override bool ValidateView(int viewIndex)
        {
            return true;
        }
    }
}
