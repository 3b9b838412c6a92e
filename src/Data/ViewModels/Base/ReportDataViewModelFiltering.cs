/*
 * Holds a predicate expression over DM and evaluates it against untyped records. The expression is
 * compiled on the first OnExecuteFilter call after AddedFilters is set, and the delegate is reused
 * until the expression changes. With no expression, every record passes.
 */
using System;
using System.Linq.Expressions;


namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.Base
{
    public class ReportDataViewModelFiltering<DM> : IReportDataViewModelFiltering<DM> where DM : class
    {
        private Expression<Func<DM, bool>> _addedFilters;
        private bool _compiledAddedFilters = false;

        private Func<DM, bool> _fn;

        public ReportDataViewModelFiltering(Expression<Func<DM, bool>> filters)
        {
            this.AddedFilters = filters;
        }

        ////If we update the where filter, then compile again
        public Expression<Func<DM, bool>> AddedFilters
        {
            get { return _addedFilters; }
            private set
            {
                _addedFilters = value;
                _compiledAddedFilters = false;
            }
        }

        /// <summary>
        /// A record that is not a DM reaches the compiled predicate as null, because of the `as`
        /// cast.
        /// </summary>
        public bool OnExecuteFilter(object dataRecord)
        {
            if (this.AddedFilters != null && !_compiledAddedFilters)
            {
                _fn = this.AddedFilters.Compile();
                _compiledAddedFilters = true;
            }

            if (this.AddedFilters != null && _fn != null)
                return _fn(dataRecord as DM);
            else
                return true;
        }
    }
}
