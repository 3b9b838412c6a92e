// Stand-in for the host's data formatting (VALNEVIK.Huxley.RF.API.Data).
using System;
using System.Globalization;

namespace VALNEVIK.Huxley.RF.API.Data
{
    /// <summary>Formats values the way the host shows them.</summary>
    public class Formatter
    {
        private static readonly Formatter _instance = new Formatter();

        public static Formatter Instance
        {
            get { return _instance; }
        }

        /// <summary>The date in the current culture's short date format; empty for null.</summary>
        public string ShortDate(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString("d", CultureInfo.CurrentCulture) : string.Empty;
        }
    }
}
