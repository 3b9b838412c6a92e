/*
 * Builds the shared behaviour of the balance-sheet report view models for a data model type DM
 * arranged as a tree linked by ParentId. GetChildren collects a row's whole subtree, and
 * CalculateGroupTotal uses it to append subtotal rows, while RemoveHistoricalBalancing drops the
 * historical-balancing row for the since-inception option. Filter state comes through lazily
 * created ribbon and properties objects. Level and the period-13 option are read from them, so a
 * subclass must supply FilterPropertyProvider and keep PrimaryFiltersRibbonView a
 * BalanceSheetFilterRibbonView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.BalanceSheet;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
using VALNEVIK.Huxley.Utilities;
using Microsoft.Windows.Controls.Ribbon;
using IRibbonControl = Microsoft.Windows.Controls.Ribbon.IRibbonControl;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.BalanceSheet
{
    public abstract partial class BalanceSheetBaseDataViewModel<DM> : ReportDataViewModel<DM>, IBalanceSheetDataViewModel
        where DM : RFBalanceSheetBaseDataModel
    {
        public decimal NetAssets { get; protected set; }

        private IRibbonControl _primaryFilterView;
        private BalanceSheetReportDataViewProperties<DM> _dataViewProperties;

        #region Const
        public const string ROUND_WHOLEDOLLAR = "RoundToWholeDollar";
        #endregion
        #region Constructor

        public BalanceSheetBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams)
            : base(context, accountParams)
        {
            bool presumeReportIsSampling = PresumeReportIsSampling;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Recrusively Find Children
        /// </summary>
        protected List<DM> GetChildren(int id, List<DM> models)
        {
            // The result lists all direct children first, then each child's own descendants in
            // turn. For example, children A and B give [A, B, A's subtree..., B's subtree...].
            List<DM> resultModels = new List<DM>();
            IEnumerable<DM> children = models.Where(m => m.ParentId == id);
            resultModels.AddRange(children);

            foreach (DM child in children)
            {
                List<DM> descendents = GetChildren(child.Id, models);
                if (descendents != null)
                {
                    resultModels.AddRange(descendents);
                }
            }

            return resultModels;
        }

        /// <summary>
        /// Adds a subtotal row for every header that asks for one. A header below level 1 gives
        /// its subtotal the largest Identifier among its descendants, so the subtotal sorts after
        /// them; a level-1 header keeps its own Identifier.
        /// </summary>
        protected void CalculateGroupTotal<SubTotalDM>(List<DM> models) where SubTotalDM : DM
        {
            // Subtotals are held apart and added after the loop, because adding to models while
            // enumerating it would throw InvalidOperationException.
            List<DM> subTotals = new List<DM>();

            foreach (DM model in models)
            {
                if (model.IsHeader && model.ShowReportSubTotal)
                {
                    string identifier = model.Identifier;
                    List<DM> children = GetChildren(model.Id, models);
                    // Example: a level-2 header whose descendants have Identifiers "1100" and
                    // "1150" gets "1150", the largest by string comparison, not by numeric value.
                    if (children.Count > 0 && model.Level > 1)
                    {
                        identifier = children.Max(c => c.Identifier);
                    }

                    // SubTotalDM must have a constructor that takes (DM, string, int).
                    subTotals.Add((SubTotalDM)Activator.CreateInstance(typeof(SubTotalDM), model, identifier, Level));
                }
            }

            // The new rows go at the end of the list, so their position relies on sorting by
            // Identifier rather than on list order.
            models.AddRange(subTotals);
        }

        #region Business Logic Rule Section 5.1

        protected void RemoveHistoricalBalancing(List<DM> models)
        {
            // Any other period-13 option leaves the list unchanged.
            if (SelectedPeriod13Option == Period13Options.SinceInception)
            {
                models.RemoveAll(a => a.Id == RFDataViewModelFactory.DefaultHistoricalBalancingId);
            }
        }

        #endregion

        #endregion

        #region Public Methods

        #region Sorting
        /// <summary>
        /// Returns a new collection on each call, so callers may change it without affecting later
        /// calls.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
            {
                new SortDescription("FormattedAccountNumber", ListSortDirection.Ascending)
            };
        }

        #endregion

        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created on first access and reused after that.
                if (_primaryFilterView == null)
                {
                    _primaryFilterView = new BalanceSheetFilterRibbonView(this, true);
                }

                return _primaryFilterView;
            }
        }

        /// <summary>
        /// Reads through FilterPropertyProvider, which is null here, so this throws unless a
        /// subclass overrides that provider.
        /// </summary>
        public int Level => FilterPropertyProvider.LevelFilter;

        /// <summary>
        /// The as-cast yields null when the provider is not a BalanceSheetFilterProperties of DM.
        /// </summary>
        public override ReportFilterProperties<DM> BaseFilterProperties => FilterPropertyProvider as BalanceSheetFilterProperties<DM>;

        public virtual IBalanceSheetReportFilterProperties FilterPropertyProvider => null;
        
        public override ReportDataViewProperties<DM> BaseDataViewProperties => DataViewProperties as BalanceSheetReportDataViewProperties<DM>;

        public virtual IBalanceSheetDataViewProperties DataViewProperties
        {
            get
            {
                // Created on first access; its RoundToWholeDollar setting drives currency
                // formatting in subclasses.
                if (_dataViewProperties == null)
                {
                    _dataViewProperties = new BalanceSheetReportDataViewProperties<DM>();
                }

                return _dataViewProperties;
            }
        }

        /// <summary>
        /// Need this for getting data per period
        /// </summary>
        public virtual Period13Options SelectedPeriod13Option
        {
            // The cast throws InvalidCastException if a subclass makes PrimaryFiltersRibbonView
            // return a different control type.
            get => ((BalanceSheetFilterRibbonView)PrimaryFiltersRibbonView).SelectedPeriod13Option;
            set => ((BalanceSheetFilterRibbonView)PrimaryFiltersRibbonView).SelectedPeriod13Option = value;
        }

        #endregion
    }
}
