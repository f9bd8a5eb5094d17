using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace NemesisCore
{
    /// <summary>
    /// The parameter table of one simulated ECM, read from the device's CBF (calibration) file.
    /// </summary>
    /// <remarks>
    /// The CBF form read here is plain text, one entry a line; blank lines and lines starting
    /// with '#' are skipped. A parameter line is <c>id;name;type;value;formula</c>: the id in
    /// decimal or 0x-hex, the type <c>INT min..max</c> (or <c>INT</c>) or
    /// <c>ENUM text|text|...</c>, the starting value, and an optional formula. A service line is
    /// <c>SERVICE;selector;id;name</c>. An operation line is
    /// <c>OPERATION;name;inputs;sets;outputs</c>: the parameters (by name) the operation takes, the
    /// <c>NAME=expression</c> values it sets, and the parameters whose values it gives back, each
    /// a list separated by '|' (empty for none).
    /// <para/>
    /// The PCL value (the number the datalink carries) of an INT parameter is the value itself,
    /// that of an ENUM parameter is the index of its text. A formula is an NCalc expression that
    /// gives the value on every read; it may use the other parameters by name and the constants
    /// PI and TIME (resolved by Module1.convertConstantToValue). An empty formula, or "0", means the
    /// stored value is read. An operation's expression is such a formula, in which the name of an
    /// input gives the value passed for it; a text of an ENUM is taken as that text.
    /// </remarks>
    public class DataManager
    {
        private class Parameter
        {
            public uint Id;
            public string Name;
            public List<string> Enumeration;
            public long Min;
            public long Max;
            public string Value;
            public string Formula;
        }

        private class Operation
        {
            public List<string> Inputs;
            public List<KeyValuePair<string, string>> Sets;
            public List<string> Outputs;
        }

        private readonly object syncObj = new object();
        private readonly Dictionary<uint, Parameter> parameters = new Dictionary<uint, Parameter>();
        private readonly Dictionary<string, Parameter> parametersByName = new Dictionary<string, Parameter>(StringComparer.Ordinal);
        private readonly Dictionary<string, string> services = new Dictionary<string, string>(StringComparer.Ordinal);
        private readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>(StringComparer.Ordinal);

        /// <summary>
        /// Replaces the table with the parameters and services of the CBF file.
        /// </summary>
        public void LoadCbfFile(string cbfFilePath)
        {
            if (string.IsNullOrEmpty(cbfFilePath) || !File.Exists(cbfFilePath))
            {
                throw new NemesisException("CBF file not found: " + cbfFilePath, NemesisExceptionCode_t.FILE_NOT_FOUND, NemesisErrorType_t.FILE_ERROR, cbfFilePath, 0u);
            }

            var newParameters = new List<Parameter>();
            var newServices = new Dictionary<string, string>(StringComparer.Ordinal);
            var newOperations = new Dictionary<string, Operation>(StringComparer.Ordinal);
            string[] lines = File.ReadAllLines(cbfFilePath);
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string line = lines[lineIndex].Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                string[] fields = line.Split(';');
                try
                {
                    if (string.Equals(fields[0].Trim(), "SERVICE", StringComparison.OrdinalIgnoreCase))
                    {
                        newServices[ServiceKey(ParseId(fields[2]).ToString(CultureInfo.InvariantCulture), int.Parse(fields[1], CultureInfo.InvariantCulture))] = fields[3].Trim();
                        continue;
                    }
                    if (string.Equals(fields[0].Trim(), "OPERATION", StringComparison.OrdinalIgnoreCase))
                    {
                        newOperations[fields[1].Trim()] = new Operation
                        {
                            Inputs = Items(fields[2]),
                            Sets = Items(fields[3]).ConvertAll(set => new KeyValuePair<string, string>(set.Substring(0, set.IndexOf('=')).Trim(), set.Substring(set.IndexOf('=') + 1).Trim())),
                            Outputs = Items(fields[4])
                        };
                        continue;
                    }
                    var parameter = new Parameter { Id = ParseId(fields[0]), Name = fields[1].Trim() };
                    ParseType(parameter, fields[2].Trim());
                    if (!IsValid(parameter, fields[3].Trim()))
                    {
                        throw new FormatException("value out of range: " + fields[3].Trim());
                    }
                    parameter.Value = fields[3].Trim();
                    parameter.Formula = fields.Length > 4 ? NoFormulaAsNull(fields[4].Trim()) : null;
                    newParameters.Add(parameter);
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is IndexOutOfRangeException || ex is ArgumentOutOfRangeException)
                {
                    throw new NemesisException("Invalid CBF line: " + line + " (" + ex.Message + ")", NemesisExceptionCode_t.NEMESIS_ERR_INVALID_PARAM, NemesisErrorType_t.FileProcessingError, cbfFilePath, (uint)(lineIndex + 1));
                }
            }

            lock (syncObj)
            {
                parameters.Clear();
                parametersByName.Clear();
                foreach (Parameter parameter in newParameters)
                {
                    parameters[parameter.Id] = parameter;
                    parametersByName[parameter.Name] = parameter;
                }
                services.Clear();
                foreach (var service in newServices)
                {
                    services.Add(service.Key, service.Value);
                }
                operations.Clear();
                foreach (var operation in newOperations)
                {
                    operations.Add(operation.Key, operation.Value);
                }
            }
        }

        public uint GetParameterId(string parameterName)
        {
            lock (syncObj)
            {
                Parameter parameter;
                if (parameterName == null || !parametersByName.TryGetValue(parameterName, out parameter))
                {
                    throw new NemesisException("Unknown parameter name: " + parameterName, NemesisExceptionCode_t.UNKNOWN_PARAMETER, NemesisErrorType_t.OUT_OF_RANGE_ERROR, "DataManager.GetParameterId", 0u);
                }
                return parameter.Id;
            }
        }

        public string GetParameterName(uint parameterId)
        {
            lock (syncObj)
            {
                return Find(parameterId).Name;
            }
        }

        /// <summary>
        /// The texts of an ENUM parameter (a copy), or null for an INT parameter.
        /// </summary>
        public List<string> GetEnumerationList(uint parameterId)
        {
            lock (syncObj)
            {
                Parameter parameter = Find(parameterId);
                return parameter.Enumeration == null ? null : new List<string>(parameter.Enumeration);
            }
        }

        /// <summary>
        /// True when the text is a value the parameter can take.
        /// </summary>
        public bool CheckStringValue(uint parameterId, string value)
        {
            lock (syncObj)
            {
                return IsValid(Find(parameterId), value);
            }
        }

        /// <summary>
        /// Stores a parameter's value and formula; a null or empty formula, or "0", clears it.
        /// </summary>
        public void SetParameterValue(uint parameterId, string value, string formula)
        {
            lock (syncObj)
            {
                Parameter parameter = Find(parameterId);
                if (!IsValid(parameter, value))
                {
                    throw new NemesisException("Invalid value " + value + " for parameter " + parameter.Name, NemesisExceptionCode_t.NEMESIS_ERR_INVALID_PARAM, NemesisErrorType_t.OUT_OF_RANGE_ERROR, "DataManager.SetParameterValue", 0u);
                }
                parameter.Value = value;
                parameter.Formula = NoFormulaAsNull(formula);
            }
        }

        public string GetStringParameterValue(uint parameterId)
        {
            lock (syncObj)
            {
                return CurrentValue(Find(parameterId), 0);
            }
        }

        public int GetPCLParameterValue(uint parameterId)
        {
            lock (syncObj)
            {
                Parameter parameter = Find(parameterId);
                return ToPCLValue(parameter, CurrentValue(parameter, 0));
            }
        }

        /// <summary>
        /// The text of a PCL value, or null when the parameter is unknown or cannot take it.
        /// </summary>
        public string ConvertPCLValueToString(uint parameterId, int pclValue)
        {
            lock (syncObj)
            {
                Parameter parameter;
                if (!parameters.TryGetValue(parameterId, out parameter))
                {
                    return null;
                }
                if (parameter.Enumeration != null)
                {
                    return pclValue >= 0 && pclValue < parameter.Enumeration.Count ? parameter.Enumeration[pclValue] : null;
                }
                return pclValue >= parameter.Min && pclValue <= parameter.Max ? pclValue.ToString(CultureInfo.InvariantCulture) : null;
            }
        }

        /// <summary>
        /// The name of a service from the CBF's SERVICE lines; the selector picks the service table.
        /// </summary>
        public string GetServiceName(string serviceId, int selector)
        {
            lock (syncObj)
            {
                string name;
                if (serviceId == null || !services.TryGetValue(ServiceKey(serviceId, selector), out name))
                {
                    throw new NemesisException("Unknown service: " + serviceId, NemesisExceptionCode_t.NEMESIS_ERR_INVALID_PARAM, NemesisErrorType_t.OUT_OF_RANGE_ERROR, "DataManager.GetServiceName", 0u);
                }
                return name;
            }
        }

        /// <summary>
        /// Runs the operation of the CBF's OPERATION line: with every input given (values by
        /// parameter id), it stores the values it sets, in their order, and returns the values of
        /// its outputs by parameter id. Null when the CBF defines no operation of that name; a
        /// missing input, or an input its parameter cannot take, throws.
        /// </summary>
        public Dictionary<uint, string> RunOperation(string operationName, IDictionary<uint, string> inputs)
        {
            lock (syncObj)
            {
                Operation operation;
                if (operationName == null || !operations.TryGetValue(operationName, out operation))
                {
                    return null;
                }
                var inputValues = new Dictionary<string, double>(StringComparer.Ordinal);
                foreach (string input in operation.Inputs)
                {
                    Parameter parameter;
                    string value;
                    if (!parametersByName.TryGetValue(input, out parameter) || !inputs.TryGetValue(parameter.Id, out value) || !IsValid(parameter, value))
                    {
                        throw new NemesisException("Operation " + operationName + ": no valid value for its input " + input, NemesisExceptionCode_t.INVALID_ARGUMENTS, NemesisErrorType_t.INVALID_PARAMETER, "DataManager.RunOperation", 0u);
                    }
                    inputValues[input] = ToPCLValue(parameter, value);
                }
                foreach (KeyValuePair<string, string> set in operation.Sets)
                {
                    Parameter parameter = Find(GetParameterId(set.Key));
                    parameter.Value = IsValid(parameter, set.Value) ? set.Value : Limited(parameter, Evaluate(set.Value, set.Key, 0, inputValues));
                    parameter.Formula = null;
                }
                var outputs = new Dictionary<uint, string>();
                foreach (string output in operation.Outputs)
                {
                    Parameter parameter = Find(GetParameterId(output));
                    outputs[parameter.Id] = CurrentValue(parameter, 0);
                }
                return outputs;
            }
        }

        private Parameter Find(uint parameterId)
        {
            Parameter parameter;
            if (!parameters.TryGetValue(parameterId, out parameter))
            {
                throw new NemesisException("Unknown parameter id 0x" + parameterId.ToString("X8", CultureInfo.InvariantCulture), NemesisExceptionCode_t.NEMESIS_ERR_INVALID_PARAM, NemesisErrorType_t.OUT_OF_RANGE_ERROR, "DataManager", 0u);
            }
            return parameter;
        }

        private string CurrentValue(Parameter parameter, int depth)
        {
            if (parameter.Formula == null)
            {
                return parameter.Value;
            }
            if (depth > 8)
            {
                throw new NemesisException("Formula of " + parameter.Name + " refers to itself", NemesisExceptionCode_t.NEMESIS_ERR_INVALID_PARAM, NemesisErrorType_t.LOGICAL_ERR, "DataManager", 0u);
            }

            return Limited(parameter, Evaluate(parameter.Formula, parameter.Name, depth, null));
        }

        /// <summary>
        /// The value of a formula; a name is an input (when given), a parameter or a constant.
        /// </summary>
        private double Evaluate(string formula, string owner, int depth, IDictionary<string, double> inputs)
        {
            try
            {
                var expression = new NCalc.Expression(formula);
                expression.EvaluateParameter += delegate (string name, NCalc.ParameterArgs args)
                {
                    Parameter other;
                    double input;
                    if (inputs != null && inputs.TryGetValue(name, out input))
                    {
                        args.Result = input;
                    }
                    else if (parametersByName.TryGetValue(name, out other))
                    {
                        args.Result = (double)ToPCLValue(other, CurrentValue(other, depth + 1));
                    }
                    else
                    {
                        // The constants (PI, TIME): the core's own resolver (005).
                        Module1.convertConstantToValue(name, args);
                    }
                };
                return Convert.ToDouble(expression.Evaluate(), CultureInfo.InvariantCulture);
            }
            catch (NemesisException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new NemesisException("Formula of " + owner + " failed: " + ex.Message, NemesisExceptionCode_t.NEMESIS_ERR_INVALID_PARAM, NemesisErrorType_t.LOGICAL_ERR, "DataManager", 0u);
            }
        }

        /// <summary>
        /// The result of a formula kept within what the parameter can take.
        /// </summary>
        private static string Limited(Parameter parameter, double result)
        {
            long whole = (long)Math.Round(result);
            if (parameter.Enumeration != null)
            {
                return parameter.Enumeration[(int)Math.Max(0, Math.Min(parameter.Enumeration.Count - 1, whole))];
            }
            return Math.Max(parameter.Min, Math.Min(parameter.Max, whole)).ToString(CultureInfo.InvariantCulture);
        }

        private static int ToPCLValue(Parameter parameter, string value)
        {
            if (parameter.Enumeration != null)
            {
                return parameter.Enumeration.IndexOf(value);
            }
            return (int)long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static bool IsValid(Parameter parameter, string value)
        {
            if (value == null)
            {
                return false;
            }
            if (parameter.Enumeration != null)
            {
                return parameter.Enumeration.Contains(value);
            }
            long number;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && number >= parameter.Min && number <= parameter.Max;
        }

        private static void ParseType(Parameter parameter, string type)
        {
            if (type.StartsWith("ENUM", StringComparison.OrdinalIgnoreCase))
            {
                parameter.Enumeration = new List<string>();
                foreach (string text in type.Substring(4).Split('|'))
                {
                    parameter.Enumeration.Add(text.Trim());
                }
            }
            else if (type.StartsWith("INT", StringComparison.OrdinalIgnoreCase))
            {
                string range = type.Substring(3).Trim();
                parameter.Min = int.MinValue;
                parameter.Max = int.MaxValue;
                if (range.Length > 0)
                {
                    int split = range.IndexOf("..", 1, StringComparison.Ordinal);
                    parameter.Min = long.Parse(range.Substring(0, split), NumberStyles.Integer, CultureInfo.InvariantCulture);
                    parameter.Max = long.Parse(range.Substring(split + 2), NumberStyles.Integer, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                throw new FormatException("unknown type " + type);
            }
        }

        private static uint ParseId(string text)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return uint.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            return uint.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        private static string NoFormulaAsNull(string formula)
        {
            return string.IsNullOrEmpty(formula) || formula.Trim().Length == 0 || formula.Trim() == "0" ? null : formula.Trim();
        }

        private static List<string> Items(string field)
        {
            return new List<string>(Array.FindAll(field.Split('|'), item => item.Trim().Length > 0)).ConvertAll(item => item.Trim());
        }

        private static string ServiceKey(string serviceId, int selector)
        {
            return selector.ToString(CultureInfo.InvariantCulture) + ":" + serviceId;
        }
    }
}
