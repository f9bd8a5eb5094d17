/*
 * Loads a configuration XML file once, in the constructor, into four in-memory tables: TIS records
 * by id, parameter names by id, parameter records keyed by the id's text, and operations by id.
 * LoadConfiguration creates the empty tables first, then ReadConfigFile streams the XML and hands
 * each Parameter and TIS element to its reader method, which consumes that element's children up
 * to its end tag. After the stream ends, a second pass copies each TIS id into the user and
 * controlling lists of the parameters it names. The accessor methods return the store's own
 * dictionaries, and CleanUp empties them on disposal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.Kernel.MetadataServices.DataDefinitions;

namespace ConfigMetadataCaching
{
	internal class ConfigMetadataStore : DisposableObject
	{
		private Dictionary<int, TISInformation> tisInformation;

		private Dictionary<int, string> parameterNames;

		private Dictionary<int, ConfigOperationInformation> operations;

		/// <summary>
		/// Despite the field name, keys are the parameter id written with ToString(): id 190 is
		/// stored under "190". Every lookup must convert the id the same way.
		/// </summary>
		private Dictionary<string, ConfigParameterInformation> parametersByName;

		private object configSource;

		private object currentItem;

		private object currentSection;

		private int readState;

		private object configFilePath;

		/// <summary>
		/// Counts Parameter elements as they are read, so a repeated id is counted twice while the
		/// tables keep one entry. SetParameterCount can overwrite it.
		/// </summary>
		private int parameterCount;

		private object readerContext;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigMetadataStore(string o)
		{
			// The path is kept even when no file exists there, so ConfigFilePath returns whatever
			// the caller passed in.
			configFilePath = o;
			// Parse errors propagate out of the constructor, so no store is returned for a
			// malformed file. Examples are a missing Id, an unknown Type name or a non-numeric
			// attribute.
			LoadConfiguration(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<int, string> ParameterNames()
		{
			// Returns the live dictionary, not a copy, as the other accessors do; changes made
			// through it change the store.
			return parameterNames;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<int, TISInformation> TisInformationById()
		{
			return tisInformation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<int, ConfigOperationInformation> Operations()
		{
			return operations;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IDictionary<string, ConfigParameterInformation> ParametersByName()
		{
			return parametersByName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void CleanUp()
		{
			// All four tables are created together in InitializeCollections, so testing one is
			// enough to know the others exist.
			if (tisInformation != null)
			{
				tisInformation.Clear();
				parameterNames.Clear();
				operations.Clear();
				parametersByName.Clear();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadConfiguration(object o)
		{
			// The tables are created before the file check, so the accessors never return null
			// after construction.
			InitializeCollections();
			// Without a configuration file the tables stay empty and every lookup finds nothing.
			string path = o as string;
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				ReadConfigFile(path);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeCollections()
		{
			tisInformation = new Dictionary<int, TISInformation>();
			parameterNames = new Dictionary<int, string>();
			operations = new Dictionary<int, ConfigOperationInformation>();
			parametersByName = new Dictionary<string, ConfigParameterInformation>();
			parameterCount = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadConfigFile(string o)
		{
			// The configuration is XML: Parameter and TIS elements under the root element.
			using (XmlTextReader reader = new XmlTextReader(o))
			{
				reader.WhitespaceHandling = WhitespaceHandling.None;
				while (reader.Read())
				{
					if (reader.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					if (reader.Name == "Parameter")
					{
						ReadParameterElement(reader);
					}
					else if (reader.Name == "TIS")
					{
						ReadTisElement(reader);
					}
				}
			}

			// A parameter lists the TISs that use or control it.
			foreach (TISInformation tis in tisInformation.Values)
			{
				// This pass runs only after the whole file is read, so a TIS may name parameters
				// defined later in the file. Ids with no Parameter element are skipped.
				foreach (int parameterId in tis.UsedParametersList)
				{
					ConfigParameterInformation parameter;
					if (parametersByName.TryGetValue(parameterId.ToString(), out parameter))
					{
						parameter.UserTISList.Add(tis.Id);
					}
				}
				foreach (int parameterId in tis.ControlledParametersList)
				{
					ConfigParameterInformation parameter;
					if (parametersByName.TryGetValue(parameterId.ToString(), out parameter))
					{
						parameter.ControllingTISList.Add(tis.Id);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ConfigFilePath()
		{
			return (string)configFilePath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadParameterElement(XmlTextReader o)
		{
			// <Parameter Id="190" Name="EngineSpeed" Type="Decimal" Min="0" Max="8031.875" Unit="rpm" ...>
			//   <Enum Value="0" Text="Off"/> ... </Parameter>
			int id = int.Parse(o.GetAttribute("Id"), CultureInfo.InvariantCulture);
			ConfigParameterInformation parameter = new ConfigParameterInformation(o.GetAttribute("Name"));
			parameter.Id = id;
			string type = o.GetAttribute("Type");
			if (type != null)
			{
				// Enum.Parse is case-sensitive here and throws on a name that is not a
				// ParameterValueType member. An absent Type leaves the default value.
				parameter.ValueType = (ParameterValueType)Enum.Parse(typeof(ParameterValueType), type);
			}
			// Only the exact lowercase text "true" sets these flags; "True" or "1" reads as false.
			parameter.IsAdjustable = o.GetAttribute("Adjustable") == "true";
			parameter.AccessibleById = o.GetAttribute("AccessibleById") == "true";
			parameter.EngrMin = ReadDouble(o, "Min");
			parameter.EngrMax = ReadDouble(o, "Max");
			parameter.EngrUnit = o.GetAttribute("Unit");
			parameter.DisplayResolution = o.GetAttribute("Resolution");
			// The cast truncates toward zero, so Precision="2.9" becomes 2.
			parameter.Decimal = (int)ReadDouble(o, "Decimal");
			parameter.Precision = (int)ReadDouble(o, "Precision");
			parameter.ReplaceId = (int)ReadDouble(o, "ReplaceId");
			parameter.UnitFamilyId = (int)ReadDouble(o, "UnitFamilyId");
			parameter.UnitId = (int)ReadDouble(o, "UnitId");
			parameter.CurrentUnitId = parameter.UnitId;

			// A self-closing element has no end tag, so reading children would run on into the
			// following sibling elements.
			if (!o.IsEmptyElement)
			{
				int depth = o.Depth;
				// The loop stops at the first node back at the element's own depth, which is its
				// end tag. The outer loop in ReadConfigFile resumes after that, so it never sees
				// nested elements.
				while (o.Read() && o.Depth > depth)
				{
					if (o.NodeType == XmlNodeType.Element && o.Name == "Enum")
					{
						parameter.AddEnumeration(int.Parse(o.GetAttribute("Value"), CultureInfo.InvariantCulture), o.GetAttribute("Text"));
					}
				}
			}

			// A later Parameter with the same id replaces the earlier one in both tables.
			parameterNames[id] = parameter.Name;
			parametersByName[id.ToString()] = parameter;
			parameterCount++;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadTisElement(XmlTextReader o)
		{
			// <TIS Id="1" Name="EngineProtection" Type="Feature" EnableId="..." UserSelectableId="...">
			//   <Uses Id="190"/> <Controls Id="..."/> <UsesOperation Id="..."/> <ControlsOperation Id="..."/> </TIS>
			TISInformation tis = new TISInformation(int.Parse(o.GetAttribute("Id"), CultureInfo.InvariantCulture));
			tis.Name = o.GetAttribute("Name");
			string type = o.GetAttribute("Type");
			if (type != null)
			{
				tis.TISType = (TISType)Enum.Parse(typeof(TISType), type);
			}
			tis.ExtensionOf = (int)ReadDouble(o, "ExtensionOf");
			tis.EnableId = (int)ReadDouble(o, "EnableId");
			tis.UserSelectableId = (int)ReadDouble(o, "UserSelectableId");

			if (!o.IsEmptyElement)
			{
				int depth = o.Depth;
				while (o.Read() && o.Depth > depth)
				{
					if (o.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					// The Id is parsed before the name is checked, so every child element needs a
					// numeric Id, even one with an unknown name, or the load fails.
					int id = int.Parse(o.GetAttribute("Id"), CultureInfo.InvariantCulture);
					switch (o.Name)
					{
						case "Uses": tis.UsedParametersList.Add(id); break;
						case "Controls": tis.ControlledParametersList.Add(id); break;
						case "UsesOperation": tis.UsedOperationsList.Add(id); break;
						case "ControlsOperation": tis.ControlledOperationsList.Add(id); break;
					}
				}
			}

			// A repeated TIS id replaces the earlier record.
			tisInformation[tis.Id] = tis;
		}

		/// <summary>A number attribute; 0 when it is absent.</summary>
		private static double ReadDouble(XmlTextReader reader, string name)
		{
			string text = reader.GetAttribute(name);
			// Empty text also gives 0. Other text must be an invariant-culture number such as
			// "8031.875", or double.Parse throws.
			return string.IsNullOrEmpty(text) ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int ParameterCount()
		{
			return parameterCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetParameterCount(int o)
		{
			// Overwrites the counted value without checking it against the tables.
			parameterCount = o;
		}
	}
}
