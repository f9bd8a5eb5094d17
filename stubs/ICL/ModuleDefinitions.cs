// Stand-in for the module definitions of the native ICL library (its data-file reader), which
// cannot be had: each definition is read from a plain file "<definition id>.txt" in the ICL
// data-files folder (sample: 032_EcuModuleAccess/data/1.txt, whose head describes the lines).
// The definition id is the ICL detect type of an ECU.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace EcuModuleAccess
{
    /// <summary>What a definition says of one token.</summary>
    public struct TokenInfo
    {
        /// <summary>A ParameterValueType name (Integer, Decimal, Enumeration, String ...).</summary>
        public string Type;
        public int Size;
        public int Decimal;
        public int Precision;
        public int EnumerationId;
        public int UnitFamilyId;
        public int UnitId;
        public bool Writable;
        /// <summary>The value a simulated source starts with.</summary>
        public string Value;
        /// <summary>The limits; empty when the token has none.</summary>
        public string Lower;
        public string Upper;
    }

    /// <summary>One dependency of a token: the rule (0 True, 1 False, 2 Lower, 3 Upper) the value of DependsOn must meet.</summary>
    public struct DependencyInfo
    {
        public int Id;
        public int Token;
        public int DependsOn;
        public int Rule;
        public int Blocking;
        public int Access;
    }

    /// <summary>One module definition: its tokens, arrays, usages, dependencies and simulated sources.</summary>
    internal class ModuleDefinition
    {
        public readonly List<uint> Tokens = new List<uint>();
        public readonly Dictionary<uint, TokenInfo> TokenInfos = new Dictionary<uint, TokenInfo>();
        public readonly Dictionary<ushort, List<uint>> Arrays = new Dictionary<ushort, List<uint>>();
        public readonly Dictionary<ushort, List<uint>> Usages = new Dictionary<ushort, List<uint>>();
        public readonly List<DependencyInfo> Dependencies = new List<DependencyInfo>();
        public readonly List<uint> Sources = new List<uint>();

        /// <summary>Tokens of an array; array 0 stands for all tokens of the definition.</summary>
        public List<uint> TokensOf(ushort array)
        {
            List<uint> tokens;
            return array == 0 ? Tokens : Arrays.TryGetValue(array, out tokens) ? tokens : new List<uint>();
        }

        public List<uint> UsageTokens(ushort usage)
        {
            List<uint> tokens;
            return Usages.TryGetValue(usage, out tokens) ? tokens : new List<uint>();
        }

        public List<DependencyInfo> DependenciesOf(uint token)
        {
            return Dependencies.Where(dependency => dependency.Token == token).ToList();
        }

        public static ModuleDefinition Read(string path)
        {
            ModuleDefinition definition = new ModuleDefinition();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Trim().Split(';');
                switch (fields[0].Trim().ToUpperInvariant())
                {
                    case "SOURCE":
                        definition.Sources.Add(UInt(fields[1]));
                        break;
                    case "TOKEN":
                        uint token = UInt(fields[1]);
                        definition.Tokens.Add(token);
                        definition.TokenInfos[token] = new TokenInfo
                        {
                            Type = fields[2].Trim(), Size = Int(fields[3]), Decimal = Int(fields[4]), Precision = Int(fields[5]),
                            EnumerationId = Int(fields[6]), UnitFamilyId = Int(fields[7]), UnitId = Int(fields[8]), Writable = Int(fields[9]) != 0,
                            Value = fields[10].Trim(), Lower = fields[11].Trim(), Upper = fields[12].Trim()
                        };
                        break;
                    case "ARRAY":
                        definition.Arrays[(ushort)UInt(fields[1])] = fields[2].Split(',').Select(UInt).ToList();
                        break;
                    case "USAGE":
                        definition.Usages[(ushort)UInt(fields[1])] = fields[2].Split(',').Select(UInt).ToList();
                        break;
                    case "DEPENDENCY":
                        definition.Dependencies.Add(new DependencyInfo
                        {
                            Id = Int(fields[1]), Token = Int(fields[2]), DependsOn = Int(fields[3]),
                            Rule = Int(fields[4]), Blocking = Int(fields[5]), Access = Int(fields[6])
                        });
                        break;
                }
            }
            return definition;
        }

        private static int Int(string text)
        {
            return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }

        private static uint UInt(string text)
        {
            return uint.Parse(text.Trim(), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The definitions of one ICL data-files folder, read when first asked for.</summary>
    internal class ModuleDefinitions
    {
        private readonly string folder;
        private readonly Dictionary<ushort, ModuleDefinition> loaded = new Dictionary<ushort, ModuleDefinition>();

        public ModuleDefinitions(string folder)
        {
            this.folder = folder;
        }

        /// <summary>The definition, or null when the folder has no file for it.</summary>
        public ModuleDefinition Find(ushort definitionId)
        {
            ModuleDefinition definition;
            if (!loaded.TryGetValue(definitionId, out definition))
            {
                string path = Path.Combine(folder, definitionId.ToString(CultureInfo.InvariantCulture) + ".txt");
                if (!File.Exists(path))
                {
                    return null;
                }
                definition = ModuleDefinition.Read(path);
                loaded[definitionId] = definition;
            }
            return definition;
        }

        /// <summary>Forgets a definition; it is read again when next asked for.</summary>
        public void Release(ushort definitionId)
        {
            loaded.Remove(definitionId);
        }
    }
}
