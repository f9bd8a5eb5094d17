using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Torlalor.INSITE.Kernel.CommunicationServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;

namespace Torlalor.INSITE.Kernel.CustomEvaluators
{
	/// <summary>
	/// Reads and writes the field action tool's state-only parameters, named in its resource file
	/// (FieldActionTool.xml): each state is kept in the ECM parameter at its EEPROM location and is
	/// read and written there through the data service.
	/// </summary>
	public class FieldActionTool : CustomEvaluatorBase
	{
		/// <summary>
		/// These two static maps are shared by every instance and form one lookup in both
		/// directions, so an entry added to one needs its mirror in the other.
		/// </summary>
		private static Dictionary<int, string> ParameterIdsWithStringsDictionary = new Dictionary<int, string>();

		private static Dictionary<string, int> StringsWithParameterIdsDictionary = new Dictionary<string, int>();

		private List<object> outXwords;

		private static readonly Lazy<XDocument> ResourceFile = new Lazy<XDocument>(() =>
		{
			using (var stream = typeof(FieldActionTool).Assembly.GetManifestResourceStream("Torlalor.INSITE.Kernel.CustomEvaluators.FieldActionTool.xml"))
			{
				return XDocument.Load(stream);
			}
		});

		/// <summary>
		/// The state-only parameters of the resource file; the maps are filled once.
		/// </summary>
		protected override void InitializeSupportedEntities()
		{
			lock (ParameterIdsWithStringsDictionary)
			{
				if (ParameterIdsWithStringsDictionary.Count == 0)
				{
					foreach (XElement parameter in ResourceFile.Value.Root.Elements("Parameter"))
					{
						string name = (string)parameter.Attribute("Name");
						int parameterId = GetParameterIdFromResourceFile(name);
						ParameterIdsWithStringsDictionary[parameterId] = name;
						StringsWithParameterIdsDictionary[name] = parameterId;
					}
				}
			}
			_supportedEntityIds.AddRange(ParameterIdsWithStringsDictionary.Keys);
		}

		protected override object ReadParameter(int parameterId)
		{
			return GetNonStandardEntityActionState(ParameterIdsWithStringsDictionary[parameterId]);
		}

		/// <summary>
		/// The id of the ECM parameter that holds the state, as the resource file writes it
		/// (decimal, or hex with 0x).
		/// </summary>
		private string GetEepromLocation(int parameterId)
		{
			return ResourceFile.Value.Root.Elements("Parameter").Where(parameter => (int)parameter.Attribute("Id") == parameterId)
				.Select(parameter => (string)parameter.Attribute("EepromLocation")).FirstOrDefault();
		}

		private int GetParameterIdFromResourceFile(string name)
		{
			return ResourceFile.Value.Root.Elements("Parameter").Where(parameter => (string)parameter.Attribute("Name") == name)
				.Select(parameter => (int)parameter.Attribute("Id")).FirstOrDefault();
		}

		private int GetEepromParameterId(int parameterId)
		{
			string location = GetEepromLocation(parameterId);
			return location.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(location, 16) : int.Parse(location);
		}

		/// <summary>
		/// The state as the ECM holds it now, under the state parameter's id; a failed read carries
		/// its reason in ReadStatus.
		/// </summary>
		private IParameterValue GetNonStandardEntityActionState(string stateName)
		{
			int parameterId = StringsWithParameterIdsDictionary[stateName];
			IParameter state = DataService.ReadParameter(GetEepromParameterId(parameterId));
			return new ParameterValue(parameterId, state.RawValue, ECMServicesAPI.ParameterValueType.Unknown, state.LastReadStatus);
		}

		private IParameterValues ReadStateOnlyParameters(out IList<int> failedParameters)
		{
			// An out parameter must be assigned on every path, so it starts as an empty list
			// before any read.
			failedParameters = new List<int>();
			ParameterValues values = new ParameterValues();
			foreach (string stateName in StringsWithParameterIdsDictionary.Keys)
			{
				IParameterValue value = GetNonStandardEntityActionState(stateName);
				if (value.ReadStatus == ECMServicesErrorCodes.NoError)
				{
					values.Add(value);
				}
				else
				{
					failedParameters.Add(StringsWithParameterIdsDictionary[stateName]);
				}
			}
			return values;
		}

		protected override IParameterValues ReadParameters(out IList<int> failedParameters)
		{
			return ReadStateOnlyParameters(out failedParameters);
		}

		protected override void WriteParameter(int parameterId, object actionData)
		{
			WriteStateOnlyParameter(ParameterIdsWithStringsDictionary[parameterId], actionData);
		}

		/// <summary>
		/// Writes the state (a raw value) to the ECM parameter at its EEPROM location.
		/// </summary>
		private void WriteStateOnlyParameter(string name, object actionData)
		{
			DataService.WriteParameter(GetEepromParameterId(StringsWithParameterIdsDictionary[name]), actionData, true, true);
		}
	}
}
