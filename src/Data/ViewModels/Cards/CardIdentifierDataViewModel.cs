/*
 * Provides the card identifier report, which loads every identifier row from the factory and sorts
 * it by Identifier ascending. It defines no filters, ribbon views or date range of its own.
 */
using VALNEVIK.Huxley.RF.API.Core.Models;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.RF.Data.Models.DataModels.Cards;
using VALNEVIK.Huxley.RF.Data.Models.DataModelsService;
using VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Cards
{
    public class CardIdentifierDataViewModel : ReportDataViewModel<RFCardIdentifierDataModel>
    {
        public CardIdentifierDataViewModel(IRFServiceContext context, RFDataParameterCollection identifierParams)
            : base(context, identifierParams)
        {
        }

        /// <summary>
        /// The passed parameters are not used; the factory call takes no arguments, so every load
        /// returns the full identifier list.
        /// </summary>
        protected override ObservableCollection<RFCardIdentifierDataModel> GetDataModels(RFDataParameterCollection dataParameters)
        {
            return new ObservableCollection<RFCardIdentifierDataModel>(RFDataViewModelFactory.GetCardIdentifierRptViewModels());
        }

        /// <summary>
        /// Returns a new one-entry collection on each call, sorting by Identifier ascending.
        /// </summary>
        public override SortDescriptionCollection GetDefaultSorting()
        {
            return new SortDescriptionCollection
                 {
                     new SortDescription("Identifier", ListSortDirection.Ascending),
                 };
        }
    }
}
