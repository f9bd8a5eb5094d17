/*
 * Exposes the JSON output data type of a rules file to COM clients by delegating every operation
 * to a RuleFileDataSource held in a field. Because the selected data type lives on the data
 * source, each method first sets RulesFileDataType to the JSON output name, then calls the
 * matching data-source method. On any exception, the method logs to the System category, closes
 * that logger and rethrows. EnableUpload and SetToolInstance also write a coded Diagnostic entry.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.FIRSTRuleFileManager
{
    [ComVisible(true)]
    [Guid("673B443E-50C4-434F-9211-D8B25E970F7D")]
    public sealed class J1939DLJsonOutputFileUpdater : IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Carries the selected data type as its RulesFileDataType property, so the value written
        /// last decides which entry a call affects.
        /// </summary>
        private RuleFileDataSource _ruleFileDataSource;

        public J1939DLJsonOutputFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            _ruleFileDataSource = ruleFileDataSource;
            ruleFileDataSource.RulesFileDataType = "INSITE J1939DLJSON Output File";
            // If the type is absent, the constructor only records a System message; it neither
            // throws nor blocks later calls.
            if (_ruleFileDataSource.IsDataTypeAvailable() == false)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, "Requested data type not found in Rules File.");
            }
            GC.KeepAlive(this);
        }

        public void EnableUpload([MarshalAs(UnmanagedType.U1)]bool enableDataType)
        {
            try
            {
                // The type is set again before each call instead of trusting the constructor's
                // assignment, because the property can change on the data source between calls.
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLJSON Output File";
                _ruleFileDataSource.EnableDataType(enableDataType);
            }
            catch (Exception exception)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, exception);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.System);
                // Written after the System logger is closed, so this failure still leaves a record
                // in the Diagnostic category.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Diagnostic, "45000", exception);
                throw;
            }
            // Skipped on failure, since the rethrow leaves the method before this line.
            GC.KeepAlive(this);
        }

        public void AddPaths(object paths)
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLJSON Output File";
                // The caller's object is handed over untouched; any type checking happens inside
                // AddPathsForDataType.
                _ruleFileDataSource.AddPathsForDataType(paths);
            }
            catch (Exception exception)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, exception);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.System);
                throw;
            }
            GC.KeepAlive(this);
        }

        public void AddCSVPaths(string paths)
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLJSON Output File";
                // Accepts one string, which is forwarded without parsing or validation here.
                _ruleFileDataSource.AddCSVPathsForDataType(paths);
            }
            catch (Exception exception)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, exception);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.System);
                throw;
            }
            GC.KeepAlive(this);
        }

        public void ClearPaths()
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLJSON Output File";
                // The just-assigned JSON type selects which entry's paths the data source clears.
                _ruleFileDataSource.ClearPathsForDataType();
            }
            catch (Exception exception)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, exception);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.System);
                throw;
            }
            GC.KeepAlive(this);
        }

        public void SetToolInstance(string toolInstance)
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLJSON Output File";
                _ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch (Exception exception)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, exception);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.System);
                // This code is different from the one EnableUpload logs, so Diagnostic entries
                // show which of the two calls failed.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Diagnostic, "45001", exception);
                throw;
            }
            GC.KeepAlive(this);
        }
    }
}
