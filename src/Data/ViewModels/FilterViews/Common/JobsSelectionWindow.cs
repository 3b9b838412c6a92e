/*
 * Supplies a job picker drawn from job filter data through the base's GetEntityList, keyed by
 * ReportFilterTypes.Job with GetJobFilterDataModels as the loader. Header rows are dropped and the
 * remaining rows are sorted by Identifier. The query is cached in _entityList until
 * ResetEntityList clears it. LookupEntityType reports SetType.Job to the base, while Columns and
 * EntityName describe the grid and the selection maps under the Jobs key.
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
    public class JobsSelectionWindow : BaseEntitySelectionWindow<RFJobFilterDataModel>
    {
        public enum MappingKeys { Jobs }

        private IEnumerable<RFJobFilterDataModel> _entityList;
        private List<ColumnInfo> _columns;

        public JobsSelectionWindow()
        {
        }

        public JobsSelectionWindow(IEnumerable<Int32> preSelectedIds)
            : base(preSelectedIds)
        {
        }

        protected override Nullable<SetType> LookupEntityType
        {
            get
            {
                return SetType.Job;
            }
        }

        /// <summary>
        /// The base reset runs first, then the cached query is dropped so the next EntityList read
        /// calls GetEntityList again. Without clearing the field, the old list would keep being
        /// returned after a reset.
        /// </summary>
        protected override void ResetEntityList()
        {
            base.ResetEntityList();
            _entityList = null;
        }

        public override IEnumerable<RFJobFilterDataModel> EntityList
        {
            get
            {
                if (this._entityList == null)
                {
                    // The loader is handed over as a method group, so GetEntityList decides when
                    // and whether to call it.
                    IEnumerable<RFJobFilterDataModel> jobs = GetEntityList(ReportFilterTypes.Job, RFDataViewModelFactory.GetJobFilterDataModels);

                    // The stored query is deferred, so the filtering and sorting rerun each time
                    // it is enumerated. Rows with IsHeader set never reach the grid.
                    this._entityList = from a in jobs where !a.IsHeader orderby a.Identifier select a;
                }

                return _entityList;
            }
        }

        public override IEnumerable<ColumnInfo> Columns
        {
            get
            {
                if (null == this._columns)
                {
                    // The list is built once and reused. Job Number binds to Identifier directly,
                    // unlike the all-jobs picker, which uses PaddedJobNumber.
                    this._columns = new List<ColumnInfo>
                    {
                        new ColumnInfo { HeaderText = "Job Number", DataProperty = "Identifier" },
                        new ColumnInfo { HeaderText = "Name", DataProperty = "Name" }
                    };
                }

                return this._columns;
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
        /// The override adds only the Jobs mapping key; the value itself is held by the base.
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
