/*
 * Supplies the session report's rows from the data-model factory and controls their sort order.
 * Whenever the user sorts, the journal date is made the leading key if it is missing. When every
 * sort key is removed, the base class's fallback sorting is used instead. The default sort has
 * four ascending keys.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;

    public class SessionDataViewModel : ReportDataViewModel<RFSessionDataModel>
    {
        public SessionDataViewModel(IRFServiceContext context, RFDataParameterCollection reportParameters)
            : base(context, reportParameters)
        {
        }

        protected override ObservableCollection<RFSessionDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            // The parameters argument is ignored, so every load makes the same factory call with
            // the fixed argument 1.
            return new ObservableCollection<RFSessionDataModel>(RFDataViewModelFactory.GetSessionViewModels(1));
        }

        protected override void OnSorting()
        {
            // This only tests whether the date key is present at any position. If it is already
            // there but not first, it stays where it is and is not moved to the front.
            if (this.DataCollectionView.SortDescriptions.Count > 0)
            {
                // Check if report is already sorted by date
                if (!this.DataCollectionView.SortDescriptions.Any(s => s.PropertyName == "JournalData.DateOccured"))
                {
                    // Inserting at index 0 makes the date the primary key. For example, a user
                    // sort on EventId becomes date first, then EventId.
                    this.DataCollectionView.SortDescriptions.Insert(0, new SortDescription("JournalData.DateOccured", ListSortDirection.Ascending));
                }
            }
            else
            {
                // No sort descriptions remain, so the base class decides what sorting to apply.
                this.DefaultSortingWhenNoSorting();
            }
        }

        public override SortDescriptionCollection GetDefaultSorting()
        {
            // The rows are ordered by date occurred first. EventId, Id and SessionDate break ties
            // in that order.
            SortDescription session = new SortDescription("JournalData.DateOccured", ListSortDirection.Ascending);
            SortDescription id = new SortDescription("EventId", ListSortDirection.Ascending);
            SortDescription txnid = new SortDescription("Id", ListSortDirection.Ascending);
            SortDescription sd = new SortDescription("SessionDate", ListSortDirection.Ascending);

            SortDescriptionCollection sort = new SortDescriptionCollection();
            sort.Add(session);
            sort.Add(id);
            sort.Add(txnid);
            sort.Add(sd);

            return sort;
        }
    }
}
