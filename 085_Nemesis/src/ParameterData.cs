/*
 * Holds one parameter's id, name, value, formula and enumeration choices, and raises
 * PropertyChanged so bound views follow each change. The ParamId and ParamName setters fill each
 * other in through DataManager lookups: setting the id fetches the name, and that name's setter
 * looks the id up again. Value is only accepted once DataManager.CheckStringValue approves it for
 * the current ParamId. When a lookup throws NemesisException, the affected fields are cleared and
 * a new NemesisException is thrown with the DeviceMgr_SpoCommandFail code, keeping the original
 * message, file name and line number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using NemesisCore;

namespace Nemesis
{
    public class ParameterData : INotifyPropertyChanged
    {
        /// <summary>
        /// Each member's ToString() becomes the PropertyChangedEventArgs name, so each must be
        /// spelled exactly like the property it reports.
        /// </summary>
        private enum Properties
        {
            ParamId,
            ParamName,
            ParamFormula,
            Value,
            EnumerationList,
            IsEnumeration
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private uint ParamIdValue;

        private string ParamNameValue;

        private string ParamFormulaValue;

        private string ParameterValue;

        /// <summary>
        /// Null means the parameter takes free text; a list means IsEnumeration is true and the
        /// value comes from these entries.
        /// </summary>
        private List<string> EnumerationListValue;

        private DataManager DataManager;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [CLSCompliant(false)]
        public ParameterData(DataManager dm, uint paramId, string paramName, string value, string paramFormula)
        {
            // With a null dm every field keeps its default, so ParamId stays 0 rather than the
            // uint.MaxValue used for an unchosen parameter.
            if (dm != null)
            {
                DataManager = dm;

                ParamIdValue = paramId;
                EnumerationListValue = DataManager.GetEnumerationList(ParamIdValue);

                ParamNameValue = paramName;
                ParameterValue = value;
                ParamFormulaValue = paramFormula;
            }
        }

        /// <summary>
        /// A parameter not chosen yet: setting ParamId or ParamName looks it up in dm.
        /// </summary>
        [CLSCompliant(false)]
        public ParameterData(DataManager dm)
        {
            DataManager = dm;
            // uint.MaxValue marks "no parameter chosen"; the ParamId setter skips all DataManager
            // lookups for it.
            ParamIdValue = uint.MaxValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyPropertyChanged(Properties propertyName)
        {
            if (PropertyChanged != null)
            {
                // The Properties enum member's name is passed, for example "ParamName".
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName.ToString()));
            }
        }

        public bool IsEnumeration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return EnumerationListValue != null;
            }
        }

        public List<string> EnumerationList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return EnumerationListValue;
            }
        }

        [CLSCompliant(false)]
        public uint ParamId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ParamIdValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Without this equality check, the ParamId and ParamName setters would keep
                // calling each other. When the name lookup returns the same id, for example 7,
                // ParamName's assignment of 7 stops here.
                if (ParamIdValue != value)
                {
                    try
                    {
                        ParamIdValue = value;
                        NotifyPropertyChanged(Properties.ParamId);

                        // Resetting to uint.MaxValue, as the ParamName catch does, only stores the
                        // value and raises the ParamId event.
                        if (ParamIdValue != uint.MaxValue)
                        {
                            // Goes through the ParamName setter, which raises its own event and
                            // looks the id up again.
                            ParamName = DataManager.GetParameterName(ParamIdValue);
                            EnumerationListValue = DataManager.GetEnumerationList(ParamIdValue);

                            NotifyPropertyChanged(Properties.ParamName);
                            NotifyPropertyChanged(Properties.EnumerationList);
                            NotifyPropertyChanged(Properties.IsEnumeration);
                        }
                    }
                    catch (NemesisException nemesisException)
                    {
                        // Setting a null name does no id lookup. Value is cleared through its
                        // setter, which checks null against the new id.
                        ParamName = null;
                        Value = null;
                        NotifyPropertyChanged(Properties.ParamName);
                        NotifyPropertyChanged(Properties.Value);

                        // The original exception's code and type are replaced. Only the message
                        // and location are carried over.
                        throw new NemesisException(nemesisException.Message, NemesisExceptionCode_t.NemesisExCode_DeviceMgr_SpoCommandFail, NemesisErrorType_t.NemesisErrorType_Error, nemesisException.getFileName(), nemesisException.getLineNumber());
                    }
                }
            }
        }

        public string ParamName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ParamNameValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                try
                {
                    ParamNameValue = value;

                    NotifyPropertyChanged(Properties.ParamName);

                    // An empty or null name clears the name but leaves ParamId as it was.
                    if(!string.IsNullOrEmpty(ParamNameValue))
                    {
                        // Sets the id through the ParamId setter, which may in turn reload the
                        // enumeration list.
                        ParamId = DataManager.GetParameterId(ParamNameValue);
                        NotifyPropertyChanged(Properties.ParamId);
                    }
                }
                catch (NemesisException nemesisException)
                {
                    // A name cleared to null or empty leaves the id alone. Otherwise the id is
                    // dropped back to "no parameter chosen".
                    if (!string.IsNullOrEmpty(ParamNameValue))
                    {
                        ParamId = uint.MaxValue;
                        Value = null;
                        NotifyPropertyChanged(Properties.ParamId);
                        NotifyPropertyChanged(Properties.Value);
                    }

                    throw new NemesisException(nemesisException.Message, NemesisExceptionCode_t.NemesisExCode_DeviceMgr_SpoCommandFail, NemesisErrorType_t.NemesisErrorType_Error, nemesisException.getFileName(), nemesisException.getLineNumber());
                }
            }
        }

        public string Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ParameterValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (ParameterValue != value)
                {
                    try
                    {
                        // When the check returns false, the assignment is silently ignored and the
                        // old value and events stay unchanged.
                        if (DataManager.CheckStringValue(ParamId, value))
                        {
                            ParameterValue = value;
                            NotifyPropertyChanged(Properties.Value);
                        }
                    }
                    catch(NemesisException nemesisException)
                    {
                        // After a failed check the old value is cleared rather than kept, and
                        // listeners are told.
                        ParameterValue = null;
                        NotifyPropertyChanged(Properties.Value);

                        throw new NemesisException(nemesisException.Message, NemesisExceptionCode_t.NemesisExCode_DeviceMgr_SpoCommandFail, NemesisErrorType_t.NemesisErrorType_Error, nemesisException.getFileName(), nemesisException.getLineNumber());
                    }
                    catch (System.SystemException)
                    {
                        ParameterValue = null;
                        NotifyPropertyChanged(Properties.Value);

                        // Only the name "Value" is traced and logged. The caught exception is then
                        // rethrown unchanged.
                        Trace.WriteLine(Properties.Value);
                        NemesisPCLTraceMessage.UpdateLog("ParameterData.cs", Properties.Value.ToString());
                        throw;
                    }
                }
            }
        }

        public string ParamFormula
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ParamFormulaValue;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Formula is stored as given, with no DataManager check. An event is raised only
                // on an actual change.
                if (ParamFormulaValue != value)
                {
                    ParamFormulaValue = value;
                    NotifyPropertyChanged(Properties.ParamFormula);
                }
            }
        }
    }
}
