/*
 * Exposes the CSV output data type of a rules file to COM clients by forwarding each call to a
 * RuleFileDataSource held in a field. The data type is stored as state on the data source, not on
 * this object, so every method sets RulesFileDataType to the CSV output name again before it
 * delegates. It does not rely on the value set in the constructor. When a call fails, the error is
 * logged to the System category, that logger is closed, and the exception is rethrown unchanged to
 * the COM caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.FIRSTRuleFileManager
{
    [ComVisible(true)]
    [GuidAttribute("2A782976-DCF9-4090-A48E-25F2BA5223C2")]
    public sealed class J1939DLCsvOutputFileUpdater : IRuleFileDataTypeUpdater
    {
        /// <summary>
        /// Does all of the rule-file work; its RulesFileDataType property decides which entry each
        /// forwarded call acts on.
        /// </summary>
        private RuleFileDataSource _ruleFileDataSource;

        public J1939DLCsvOutputFileUpdater(RuleFileDataSource ruleFileDataSource)
        {
            _ruleFileDataSource = ruleFileDataSource;
            ruleFileDataSource.RulesFileDataType = "INSITE J1939DLCSV Output File";
            // A missing data type is only logged: construction still succeeds, and later calls are
            // still forwarded to the data source.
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
                // The type is mutable state on the data source, so it is set here again so that
                // this call targets the CSV entry, whatever value the property held before.
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLCSV Output File";
                _ruleFileDataSource.EnableDataType(enableDataType);
            }
            catch (Exception exception)
            {
                // The System entry is written before that logger is closed.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, exception);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.System);
                // The Diagnostic entry, with its own code, comes after the System logger has
                // closed.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Diagnostic, "45000", exception);
                throw;
            }
            // Not reached when the catch block rethrows, so KeepAlive only runs on success.
            GC.KeepAlive(this);
        }

        public void AddPaths(object paths)
        {
            try
            {
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLCSV Output File";
                // The untyped paths object goes straight through; this method does no conversion
                // or null check of its own.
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
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLCSV Output File";
                // The string is passed as it is; its format and splitting are up to
                // AddCSVPathsForDataType.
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
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLCSV Output File";
                // Acts on whichever data type was just assigned, which here is the CSV output
                // entry.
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
                _ruleFileDataSource.RulesFileDataType = "INSITE J1939DLCSV Output File";
                _ruleFileDataSource.SetToolInstance(toolInstance);
            }
            catch (Exception exception)
            {
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.System, exception);
                FirstRuleFileManagerTraceLogger.CloseLogger(LogCategory.System);
                // This code differs from the one EnableUpload logs, so the two failures can be
                // told apart in the Diagnostic category.
                FirstRuleFileManagerTraceLogger.TryLog(LogCategory.Diagnostic, "45001", exception);
                throw;
            }
            GC.KeepAlive(this);
        }
    }
}
