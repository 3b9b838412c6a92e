/*
 * Supplies a job picker whose list holds every job in depth-first tree order, with each job
 * followed directly by its sub-jobs and siblings sorted by Identifier. EntityList builds that
 * sequence on first read and caches it. GetAllChildren does the recursion by matching each job's
 * SubJobOf to a parent's Identifier, starting from null for top-level jobs. Columns and EntityName
 * describe the grid, and SelectedValues forwards to the base under the Jobs mapping key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Reports.ViewModels.AdditionalFilters;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Base;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Job;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class AllJobsSelectionWindow : BaseEntitySelectionWindow<RFJobDataModel>
    {
        public enum MappingKeys { Jobs }

        private IEnumerable<RFJobDataModel> _entityList;
        private List<ColumnInfo> _columns;

        public AllJobsSelectionWindow()
        {
        }

        public AllJobsSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        public override IEnumerable<RFJobDataModel> EntityList
        {
            get
            {
                // The cached value is the deferred iterator from GetAllChildren, not a list. Each
                // enumeration walks the tree again over the same jobs source, but the factory is
                // called only once.
                if (this._entityList == null)
                {
                    var jobs = RFDataViewModelFactory.GetJobListViewModels();

                    this._entityList = this.GetAllChildren(jobs, null);
                }
    
                return _entityList;
            }
        }

        private IEnumerable<RFJobDataModel> GetAllChildren(IEnumerable<RFJobDataModel> db, String parentIdentifier)
        {
            // Each call filters the whole source again, so a walk over n jobs scans the list once
            // for every visited node. For example, with A and B having no parent and A1 under A,
            // the order is A, A1, B. A job whose SubJobOf matches no Identifier in the source is
            // never yielded.
            var children = from x in db where x.SubJobOf == parentIdentifier orderby x.Identifier select x;

            foreach (var c in children)
            {
                yield return c;

                // The sub-jobs are yielded before moving on to the next sibling, which places
                // every job directly after its own parent.
                var grandchildren = this.GetAllChildren(db, c.Identifier);

                foreach (var g in grandchildren)
                {
                    yield return g;
                }
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                // The list is built on first read and then reused. The Job Number column binds to
                // PaddedJobNumber rather than Identifier.
                return _columns ?? (this._columns = new List<ColumnInfo> {
                    new ColumnInfo { HeaderText = "Job Number", DataProperty = "PaddedJobNumber" },
                    new ColumnInfo { HeaderText = "Name", DataProperty = "Name" }
                });
            }
        }

        protected override String EntityName
        {
            get
            {
                return "Jobs";
            }
        }

        /// <summary>
        /// The override adds only the Jobs mapping key; reads and writes go straight to the base.
        /// </summary>
        [FieldMapper(MappingKeys.Jobs)]
        public override IEnumerable<Int32> SelectedValues
        {
            get
            {
                return base.SelectedValues;
            }

            set
            {
                base.SelectedValues = value;
            }
        }
    }
}
