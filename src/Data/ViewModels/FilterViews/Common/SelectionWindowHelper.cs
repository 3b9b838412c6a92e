/*
 * Answers whether a row contains a search keyword, case-insensitively, across a set of columns. On
 * a row's first search it builds one upper-cased text from the row's column values, read by
 * reflection, plus any formatted variants. That text is cached by row reference, so later searches
 * on the row only run a substring test. The property lookup table is built lazily from the column
 * list on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;
using VALNEVIK.Huxley.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    public class SelectionWindowHelper<T> : ISelectionWindowHelper<T>
        where T : class, IRFDataModel
    {
        private readonly Lazy<IDictionary<string, PropertyInfo>> _fildNamePropertyInfoMap;
        private readonly IEnumerable<ColumnInfo> _searchableColumns;
        /// <summary>
        /// Keyed by reference identity and never cleared. A row's text is fixed at its first
        /// search, so later edits to the row, or different additionalFormatFields, do not change
        /// it.
        /// </summary>
        private readonly Dictionary<T, string> _rowsSearchPool = new Dictionary<T, string>(new RefComparer());

        public SelectionWindowHelper(IEnumerable<ColumnInfo> searchableColumns)
        {
            _searchableColumns = searchableColumns;

            _fildNamePropertyInfoMap = new Lazy<IDictionary<string, PropertyInfo>>(() =>
            {
                var dict = new Dictionary<string, PropertyInfo>();
                _searchableColumns.ForEach(t =>
                {
                    // Add throws on a repeated DataProperty. A name with no matching public
                    // property on T stores null, and the search skips it.
                    dict.Add(t.DataProperty, typeof(T).GetProperty(t.DataProperty));
                });
                return dict;
            });
        }

        public bool FindInReadOnlyDataRow(T row, string rawKeyword, IDictionary<string, Func<string, string>> additionalFormatFields)
        {
            // A null or empty keyword matches nothing.
            if (string.IsNullOrEmpty(rawKeyword))
            {
                return false;
            }

            var templateStr = rawKeyword.ToUpper();

            string searchPool;
            //speed up searching
            if (!_rowsSearchPool.TryGetValue(row, out searchPool))
            {
                searchPool = BuildRowSearchPool(row, additionalFormatFields).ToUpper();
                _rowsSearchPool.Add(row, searchPool);
            }

            return searchPool.Contains(templateStr);
        }

        private string BuildRowSearchPool(T tObj, IDictionary<string, Func<string, string>> formattedFields)
        {
            var keywordCollection = new List<string>();

            foreach (var column in _searchableColumns)
            {
                PropertyInfo pi;

                if (!_fildNamePropertyInfoMap.Value.TryGetValue(column.DataProperty, out pi) || pi == null) continue;

                var value = pi.GetValue(tObj, null);

                if (value == null) continue;

                var strValue = value.ToString();

                //add a formatted field, usually a user friendly presentaiton of the raw 
                //api result value, e.g. from true to "yes"
                Func<string, string> fieldFormatFunc;
                // formattedFields must be non-null. The formatter receives the raw ToString text,
                // not the StringFormat version, and both results are added.
                if (formattedFields.TryGetValue(column.DataProperty, out fieldFormatFunc))
                {
                    keywordCollection.Add(fieldFormatFunc(strValue));
                }
                //if the column has defied a format. use it to add a secondary searching pool item.
                //e.g. search for "31/01/2014"
                if (!string.IsNullOrEmpty(column.StringFormat))
                {
                    strValue = string.Format("{0:" + column.StringFormat + "}", value);
                }

                keywordCollection.Add(strValue);
            }

            // Newline separators stop a keyword without a newline from matching across two values.
            return string.Join(Environment.NewLine, keywordCollection.ToArray());
        }

        /// <summary>
        /// Equality is by reference, so distinct rows with equal values get separate cache entries.
        /// </summary>
        class RefComparer : IEqualityComparer<T>
        {
            public bool Equals(T x, T y)
            {
                return (object)x == (object)y;
            }

            public int GetHashCode(T obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
