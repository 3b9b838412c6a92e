/*
 * Connects a user-ID picker to the user audit summary model's FilterProperties.UserId in both
 * directions. When a model is given, the picker is seeded from UserId and its events are hooked.
 * Selection changes then write back to UserId, and each browse click reseeds the picker from
 * UserId so it opens on the current filter. When the model is null, no handlers are attached.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts
{
    public partial class UserAuditSummaryRibbonView : ReportPrimaryFiltersView
    {
        public UserAuditSummaryDataViewModel DataViewModel
        {
            // Returns null when the base model is missing or of another type, because "as" is used
            // instead of a cast.
            get { return base.DataViewModel as UserAuditSummaryDataViewModel; }
        }

        #region Constructor
        public UserAuditSummaryRibbonView()
			: this(null)
		{
		}

        public UserAuditSummaryRibbonView(UserAuditSummaryDataViewModel model)
            : base(model)
        {
            // Kept alongside the base model; the two event handlers read FilterProperties through
            // this reference rather than through DataViewModel.
            UserAuditSummaryDataViewModel = model;
            
            // Must run before InitialiseFilterItems, because it creates userIdsSelControl.
            InitializeComponent();
            if (DataViewModel != null)
            {
                InitialiseFilterItems();

                // Hooked only when there is a model, since the handler dereferences DataViewModel.
                Loaded += OnFiltersViewLoaded;
            }
        }

        private void OnFiltersViewLoaded(object sender, RoutedEventArgs e)
        {
            SelectedUserIDs = DataViewModel.FilterProperties.UserId;
        }

        #endregion

        private UserAuditSummaryDataViewModel UserAuditSummaryDataViewModel { get; set; }
        private void InitialiseFilterItems()
        {
            userIdsSelControl.PreSelectedIds = DataViewModel.FilterProperties.UserId;
            userIdsSelControl.EntitySelectionBrowseButtonClicked += userIdsSelControl_EntitySelectionBrowseButtonClicked;
            userIdsSelControl.EntitySelectionChanged += userIdsSelControl_EntitySelectionChanged;

        }
      
      
		private void userIdsSelControl_EntitySelectionBrowseButtonClicked(object sender, EventArgs e)
		{
			userIdsSelControl.PreSelectedIds = UserAuditSummaryDataViewModel.FilterProperties.UserId;
		}

        private void userIdsSelControl_EntitySelectionChanged(object sender, EntitySelectionChangedEventArgs args)
        {
            UserAuditSummaryDataViewModel.FilterProperties.UserId = args.EntitySelection.SelectedEntityIds;
        }


        public override void OnFiltersReset()
        {
            userIdsSelControl.ResetControl();
            // ResetControl clears the picker, and the copy of UserId taken at load is dropped as
            // well.
            SelectedUserIDs = null;
        }

        #region Properties
        private IEnumerable<int> SelectedUserIDs { get; set; }
        #endregion
    }
}
