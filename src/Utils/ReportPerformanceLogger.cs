/*
 * Times a report or report-filter load and records the result. The caller builds the logger for a
 * report type or custom report, calls Start, then Stop with the first-page time and page count.
 * Dispose calls Stop with zeros, and the running-stopwatch check turns whichever comes second into
 * a no-op. A Stop that finds the stopwatch running sends usage data to DiagnosticLogger. It also
 * appends a CSV line to a local file when the type is non-zero and configuration enables
 * performance logging.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.Utilities;
using VALNEVIK.Huxley.UI.Framework.Utilities;

namespace VALNEVIK.Huxley.RF.Reports.Utils
{
    /// <summary>
    /// Utility class for logging report performance data
    /// </summary>
    public class ReportPerformanceLogger : IDisposable
    {
        private const string LogPerformanceKey = "LogPerformance";
        private const string LogFileName = "ReportsPerformanceTests.log";
        private const string FunctionalArea = "Reports";
        private const string ReportsPerformanceTestStartIdKey = "ReportsPerformanceTestStartID";
        private const string ReportsPerformanceLogFilePathKey = "ReportsPerformanceLogFilePath";
        private const string ReportsPerformanceTestExpectedTimeKey = "ReportsPerformanceTestExpectedTime";
        private const string AssemblyName = @"Huxley.RF.Reports.dll";

        /// <summary>
        /// Assigned only in Start, so Start must run before Stop or Dispose. It is protected so the
        /// filter subclass can stop the same stopwatch.
        /// </summary>
        protected Stopwatch _stopwatch;
        private readonly ReportTypes _reportType;
        private readonly string _customReportName;

        /// <summary>
        /// A custom report with no report type falls back to 0. It still reaches DiagnosticLogger
        /// but never reaches the CSV file, and its custom name replaces the enum-based name.
        /// </summary>
        public ReportPerformanceLogger(ICustomReport customReport) :
            this(customReport.ReportType.HasValue ? customReport.ReportType.Value : 0, customReport.ReportName)
        {
        }

        public ReportPerformanceLogger(ReportTypes reportType) : this(reportType, null)
        {
        }

        protected ReportPerformanceLogger(ReportTypes reportType, string customReportName) 
        {
            _reportType = reportType;
            _customReportName = customReportName;
        }

        protected ReportPerformanceLogger()
            : this(0, null)
        {
            
        }

        public void Start()
        {
            _stopwatch = new Stopwatch();
            _stopwatch.Start();
        }

        /// <summary>
        /// Dispose passes 0 and 0 here, so if Dispose runs before an explicit Stop, the recorded
        /// first-page time and page count are both zero.
        /// </summary>
        public void Stop(long timeForFirstPage, int totalPages)
        {
            // allow for Dispose to get called after Stop is already called
            if (!_stopwatch.IsRunning)
            {
                return;
            }

            _stopwatch.Stop();

            var reportArea = ReportGroupAndReportTypeMappingUtility.GetReportGroup(_reportType);
            var reportName = string.IsNullOrWhiteSpace(_customReportName) ? GetReportName(_reportType) : _customReportName;

            DiagnosticLogger.WriteReportUsage((int)_reportType, FunctionalArea, reportArea.ToString(),
                                              reportName, timeForFirstPage, _stopwatch.ElapsedMilliseconds, totalPages);

            WriteData(_stopwatch.ElapsedMilliseconds, timeForFirstPage, totalPages, reportName, reportArea);
        }

        public void Dispose()
        {
            Stop(0, 0);
        }

        #region Private Methods

        private void WriteData(long elapsedTime, long timeForFirstPage, int totalPages, string reportName, ReportGroups reportArea)
        {
            try
            {
                // Type 0 marks a logger with no real report type, such as a custom report without
                // one or the filter subclass; such loggers write no file line.
                if (_reportType == 0)
                {
                    return;
                }

                // LogPerformance must convert to true; a missing key keeps the default false, and
                // file logging stays off.
                var configFile = ConfigurationManager.OpenExeConfiguration(AssemblyName);
                if (!GetConfigData(configFile, LogPerformanceKey, false))
                {
                    return;
                }

                var startId = GetConfigData(configFile, ReportsPerformanceTestStartIdKey, 910000);

                // all configs should be set for this functionality.  If they are not logging is not enabled
                if (startId <= 0)
                {
                    return;
                }

                var logFilePath = GetConfigData(configFile, ReportsPerformanceLogFilePathKey, string.Empty);

                if (string.IsNullOrWhiteSpace(logFilePath) || !Directory.Exists(logFilePath))
                {
                    // default it to the location of the executing process
                    logFilePath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                }

                // if it's still null or doesn't exists don't log it
                if (logFilePath == null || !Directory.Exists(logFilePath))
                {
                    return;
                }

                var logFile = Path.Combine(logFilePath, LogFileName);

                // With the default start id, report type 12 gets test id 910012, so each type maps
                // to a fixed id for a given start id.
                var testId = startId + (int)_reportType;

                // default to 10 seconds
                var expectedTestTime = GetConfigData(configFile, ReportsPerformanceTestExpectedTimeKey, 10000);

                // Fields in order: client date, test id, functional area, report group, report
                // name, expected time, first-page ms, total ms, page count.
                var builder = new StringBuilder();
                builder.Append(DateUtility.NowForClient().ToShortDateString());
                builder.Append(",");
                builder.Append(testId);
                builder.Append(",");
                builder.Append(FunctionalArea);
                builder.Append(",");
                builder.Append(reportArea);
                builder.Append(",");
                builder.Append(reportName);
                builder.Append(",");
                builder.Append(expectedTestTime);
                builder.Append(",");
                builder.Append(timeForFirstPage);
                builder.Append(",");
                builder.Append(elapsedTime);
                builder.Append(",");
                builder.Append(totalPages);

                File.AppendAllLines(logFile, new List<string> { builder.ToString() });
            }
            catch
            {
                // ignore any errors
            }
        }

        private static string GetReportName(ReportTypes reportType)
        {
            // An enum member named Sales_By_Month becomes "Sales By Month"; a value with no named
            // member yields its number.
            return reportType.ToString().Replace("_", " ");
        }

        /// <summary>
        /// Convert.ChangeType turns the raw string into T, so "true" becomes a bool and "910000" an
        /// int. A value that does not convert throws, and WriteData's catch swallows it, dropping
        /// that log line.
        /// </summary>
        private T GetConfigData<T>(Configuration configFile, string key, T defaultValue)
        {
            if (configFile.AppSettings.Settings.AllKeys.Contains(key))
            {
                var value = configFile.AppSettings.Settings[key].Value;
                if (value != null)
                {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
            }
            return defaultValue;
        }

        #endregion
    }


    /// <summary>
    /// Utility class for logging report filter performance data
    /// </summary>
    public class ReportFilterPerformanceLogger : ReportPerformanceLogger
    {
        private readonly ReportFilterTypes _reportFilterType;

        /// <summary>
        /// Chains to the protected parameterless constructor, so the report type is 0 and the base
        /// file-logging path never writes.
        /// </summary>
        public ReportFilterPerformanceLogger(ReportFilterTypes reportFilterType)
        {
            _reportFilterType = reportFilterType;
        }

        /// <summary>
        /// This adds an overload rather than replacing the base Stop. Dispose still calls the base
        /// Stop(0, 0), so calling this method first is what keeps Dispose from also sending a
        /// report-usage entry with type 0.
        /// </summary>
        public void Stop()
        {
            // allow for Dispose to get called after Stop is already called
            if (!_stopwatch.IsRunning)
            {
                return;
            }

            _stopwatch.Stop();

            DiagnosticLogger.WriteLoadingReportFilter(_reportFilterType.ToString(), _stopwatch.Elapsed);
        }
    }
}
