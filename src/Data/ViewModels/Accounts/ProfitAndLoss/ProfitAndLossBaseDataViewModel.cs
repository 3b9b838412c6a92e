/*
 * Provides shared row processing for profit and loss report view models over a flat list of
 * account rows linked by ParentId. CalculateGroupTotal walks each header's descendants to set its
 * ChildLevel and append subtotal rows. LoadGroupSummaryList records whether each level-1 group's
 * header and footer should show. IsHideHeaderOrFooter answers from that list, so
 * LoadGroupSummaryList must run first. Filter, ribbon and data-view objects are created lazily.
 * Level and BaseFilterProperties depend on a subclass overriding FilterPropertyProvider, which
 * returns null here.
 */
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Accounts.ProfitAndLoss
{
    using VALNEVIK.Huxley.RF.API.Core.Models;
    using VALNEVIK.Huxley.RF.API.Core.ViewModels;
    using VALNEVIK.Huxley.RF.API.Enum;
    using VALNEVIK.Huxley.RF.API.Reports.ViewModels;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account;
    using VALNEVIK.Huxley.RF.Data.Models.DataModels.Account.ProfitAndLoss;
    using VALNEVIK.Huxley.RF.Data.ViewModels.Reports.Ribbon;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
    using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Accounts;
    using Microsoft.Windows.Controls.Ribbon;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using VALNEVIK.Huxley.API.Enums;
    using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;

    /// <summary>
    /// ProfitAndLossBaseDataViewModel
    /// </summary>
    public abstract class ProfitAndLossBaseDataViewModel<DM> :
        ReportDataViewModel<DM>,
        IProfitAndLossDataViewModel
        where DM : RFProfitAndLossBaseDataModel
    {
        private List<PnLGroupSummary> _GroupSummaryList;
        private IRibbonControl _primaryFilterView;
        private ProfitAndLossReportDataViewProperties<DM> _dataViewProperties;

        /// <summary>
        /// Subclasses set these three totals from the fetched data; the accrual report copies them
        /// from its composite model.
        /// </summary>
        public decimal GrossProfit { get; protected set; }
        public decimal OperatingProfit { get; protected set; }
        public decimal NetProfit { get; protected set; }

        public const string ROUND_WHOLEDOLLAR = "RoundToWholeDollar";

        #region Constructors

        /// <summary>
        /// Standard View Model Constructor
        /// </summary>
        public ProfitAndLossBaseDataViewModel(IRFServiceContext context, RFDataParameterCollection accountParams) : base(context, accountParams)
        {
            bool presumeReportIsSampling = this.PresumeReportIsSampling;
        }

        #endregion
        #region BinaryTree
        /// <summary>
        /// Returns all descendants of id, not just direct children: first every direct child, then
        /// each child's own descendants in turn. For example, children A and B give A, B, A's
        /// descendants, B's descendants. ParentId links must form a tree, because a cycle would
        /// recurse until the stack overflows.
        /// </summary>
        private List<DM> GetChildren(int id, List<DM> models)
        {
            List<DM> lstChild = new List<DM>();

            var curChild = models.Where(m => m.ParentId == id);

            lstChild.AddRange(curChild);

            foreach (DM child in curChild)
            {
                List<DM> lstSubChild = this.GetChildren(child.Id, models);

                if (lstSubChild != null)
                {
                    lstChild.AddRange(lstSubChild);
                }
            }

            return lstChild;
        }
        #endregion
        #region GroupSummaryList
        /// <summary>
        /// LoadGroupSummaryList
        /// </summary>
        protected void LoadGroupSummaryList(IEnumerable<DM> models)
        {
            List<VALNEVIK.Huxley.API.Entities.AccountType> AcctTypeList = new List<VALNEVIK.Huxley.API.Entities.AccountType>();

            // Only account types that are keys of ProfitAndLossMap get group summaries.
            foreach (VALNEVIK.Huxley.API.Entities.AccountType key in RFProfitAndLossBaseDataModel.ProfitAndLossMap.Keys)
            {
                AcctTypeList.Add(key);
            }

            // Replaces any earlier list, so each load starts from an empty set of summaries.
            _GroupSummaryList = new List<PnLGroupSummary>();

            foreach (DM itm in models.Where(itm => itm.IsHeader &&
                                                           itm.Level == 1 &&
                                                           !itm.IsSubTotal &&
                                                           AcctTypeList.Contains(itm.AccountType)))
            {
                PnLGroupSummary group = new PnLGroupSummary();
                group.Id = itm.Id;
                group.AccountNumber = itm.FormattedAccountNumber;
                group.AccountName = itm.AccountName;
                group.AccountType = itm.AccountType;
                group.SubAccountType = itm.SubType;
                group.IsHeader = itm.IsHeader;
                group.IsZeroBalance = itm.IsZeroBalance;
                // Counts direct children only. A null ParentId counts as 0, so a header with Id 0
                // would also count every parentless row.
                group.ChildCount = models.Where(i => i.ParentId.GetValueOrDefault(0) == itm.Id).Count();

                bool hasChild = (group.ChildCount > 0);

                // The two profit groups stay visible even when empty; any other header shows only
                // when it has children.
                switch (group.SubAccountType)
                {
                    case VALNEVIK.Huxley.API.Entities.SubAccountType.ACCRUALPROFITLOSSACCOUNT:
                    case VALNEVIK.Huxley.API.Entities.SubAccountType.CURRENTPERIODPROFITLOSSACCRUAL:
                        group.IsVisible = true;
                        break;

                    default:
                        group.IsVisible = hasChild;
                        break;
                }

                group.IsFooterVisible = hasChild;
                group.IsFooterGroupVisible = null;

                this._GroupSummaryList.Add(group);
            }

            // SingleOrDefault throws InvalidOperationException if more than one group carries the
            // same subtype.
            PnLGroupSummary retainedEarn = this._GroupSummaryList.SingleOrDefault(g => g.SubAccountType == VALNEVIK.Huxley.API.Entities.SubAccountType.ACCRUALPROFITLOSSACCOUNT);
            PnLGroupSummary currentEarn = this._GroupSummaryList.SingleOrDefault(g => g.SubAccountType == VALNEVIK.Huxley.API.Entities.SubAccountType.CURRENTPERIODPROFITLOSSACCRUAL);

            if (retainedEarn != null)
            {
                retainedEarn.IsFooterGroupVisible = true;
            }

            if (currentEarn != null)
            {
                currentEarn.IsFooterGroupVisible = true;
            }
        }

        /// <summary>
        /// GroupSummaryList
        /// </summary>
        public List<PnLGroupSummary> GroupSummaryList
        {
            get { return this._GroupSummaryList; }
        }
        #endregion

        #region Subtotal
        /// <summary>
        /// CalculateGroupTotal
        /// </summary>
        protected void CalculateGroupTotal<SubTotalDM>(List<DM> models) where SubTotalDM : DM
        {
            // Subtotals are gathered separately and appended after the loop, because adding to
            // models while enumerating it would throw InvalidOperationException.
            IList<DM> rtlSubTotal = new List<DM>();

            foreach (var itm in models)
            {
                if (itm.IsHeader == true)
                {
                    string identifier = itm.Identifier;
                    List<DM> childs = this.GetChildren(itm.Id, models);
                    #region HandleResult
                    if (childs.Count() > 0)
                    {
                        // Below level 1, the subtotal takes the largest descendant Identifier by
                        // default string comparison, e.g. descendants 4100 and 4250 give 4250.
                        // Level-1 headers keep their own identifier.
                        if (itm.Level > 1)
                        {
                            identifier = childs.Max(c => c.Identifier);
                        }
                        // Casting to int? makes Min return null instead of throwing when no detail
                        // descendant has a balance. A header without descendants keeps its
                        // previous ChildLevel.
                        itm.ChildLevel = childs.Where(c => !c.IsHeader && c.HasBalance).Min(c => (int?)c.Level);
                    }
                    #endregion

                    if (itm.ShowReportSubTotal)
                    {
                        // SubTotalDM needs a public constructor taking the header, the identifier
                        // and the level; otherwise Activator throws MissingMethodException.
                        SubTotalDM subTotal = Activator.CreateInstance(typeof(SubTotalDM), itm, identifier, this.Level) as SubTotalDM;

                        rtlSubTotal.Add(subTotal);
                    }
                }
            }

            models.AddRange(rtlSubTotal);
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Default Sorting
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            SortDescriptionCollection sortbyCol = new SortDescriptionCollection()
            {
                new SortDescription("ProfitAndLossType", ListSortDirection.Ascending),
                new SortDescription("AccountType", ListSortDirection.Ascending),
                new SortDescription("FormattedAccountNumber", ListSortDirection.Ascending)
            };

            return sortbyCol;
        }
        #endregion

        #region UIElements
        /// <summary>
        /// Get Ribbon Filter View
        /// </summary>
        public override IRibbonControl PrimaryFiltersRibbonView
        {
            get
            {
                // Created once and cached. SelectedPeriod13Option casts it back to
                // ProfitAndLossFilterRibbonView, so an override returning another type makes that
                // cast throw.
                return this._primaryFilterView ?? (this._primaryFilterView = new ProfitAndLossFilterRibbonView(this, true));
            }
        }
        #endregion

        #region Selected Options
        /// <summary>
        /// SelectedLevel
        /// </summary>
        public int Level
        {
            get
            {
                // Throws NullReferenceException unless a subclass overrides FilterPropertyProvider
                // to return an object.
                return this.FilterPropertyProvider.LevelFilter;
            }
        }


        public virtual Period13Options SelectedPeriod13Option
        {
            get
            {
                return ((ProfitAndLossFilterRibbonView)this.PrimaryFiltersRibbonView).SelectedPeriod13Option;
            }
        }
        #endregion

        #region FilterProperties
        /// <summary>
        /// BaseFilterProperties
        /// </summary>
        public override ReportFilterProperties<DM> BaseFilterProperties
        {
            get
            {
                // The as cast yields null when the provider is not a
                // ProfitAndLossFilterProperties<DM>.
                return this.FilterPropertyProvider as ProfitAndLossFilterProperties<DM>;
            }
        }

        /// <summary>
        /// FilterProperties
        /// </summary>
        public virtual IProfitAndLossReportFilterProperties FilterPropertyProvider
        {
            get { return null; }
        }
        #endregion

        #region Data View Properties
        /// <summary>
        /// BaseDataViewProperties
        /// </summary>
        public override ReportDataViewProperties<DM> BaseDataViewProperties
        {
            get
            {
                return this.DataViewProperties as ProfitAndLossReportDataViewProperties<DM>;
            }
        }

        /// <summary>
        /// DataViewProperties
        /// </summary>
        public virtual IProfitAndLossDataViewProperties DataViewProperties
        {
            get
            {
                // Created on first access and reused afterwards; the accrual report reads
                // RoundToWholeDollar from it when formatting balances.
                return this._dataViewProperties ?? (this._dataViewProperties = new ProfitAndLossReportDataViewProperties<DM>());
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// IsHideHeaderOrFooter
        /// </summary>
        protected bool IsHideHeaderOrFooter(RFProfitAndLossBaseDataModel dataModel)
        {
            // Only level-1 headers and level-1 subtotal rows can be hidden; rows at other levels,
            // or rows without a group summary of the same Id, always stay. A subtotal is hidden
            // when its group has no direct children, and a header when its group's IsVisible is
            // false. GroupSummaryList must already be loaded for the lookup below.
            bool isFooter = dataModel is ISubTotal;

            if ((dataModel.IsHeader || isFooter) && dataModel.Level == 1)
            {
                var pnlGSQry = this.GroupSummaryList.Where(g => g.Id == dataModel.Id);

                if (pnlGSQry.Any())
                {
                    if (isFooter)
                        return !pnlGSQry.First().IsFooterVisible;

                    return !pnlGSQry.First().IsVisible;
                }
            }

            return false;
        }
        #endregion
    }
}
