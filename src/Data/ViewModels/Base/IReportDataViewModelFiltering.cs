using System;
using System.Linq.Expressions;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    /// <summary>
    /// Interface report data view model (RF) Filter.
    /// </summary>
    /// <typeparam name="DM">The type of the d m.</typeparam>
    public interface IReportDataViewModelFiltering<DM> where DM : class
    {
        /// <summary>
        /// An additional expression to filter the primary GetAll that runs against the database.
        /// </summary>
        /// <value>The added filters.</value>
        Expression<Func<DM, bool>> AddedFilters { get; }

        /// <summary>
        /// Handles the execute filter event. Returns true or false depending on whether or not a record from the datamodel passes any UI filters.
        /// Used to filter data records that are actually obtained from the database but not part of the initial query or maniefsted data retuned from use.
        /// </summary>
        /// <param name="dataRecord">The data record.</param>
        /// <returns><c>true</c> if record should be kept; <c>false</c> otherwise</returns>
        bool OnExecuteFilter(object dataRecord);
    }
}
