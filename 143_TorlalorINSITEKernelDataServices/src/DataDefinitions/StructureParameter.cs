using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions
{
    /// <summary>
    /// Generic structure parameter which is base class for instance of 
    /// structure and List of parameter base of its index of position and int parameter id.
    /// </summary>
    /// <remarks>
    /// External usage must be restricted with the Exported Model Types
    /// - Exported Model Types: Types that are generally visible from other projects.
    /// </remarks>
    internal class StructureParameter : Parameter, IStructure
    {
        private Dictionary<int, Parameter> _fields = new Dictionary<int, Parameter>();

        public StructureParameter(int id, int connectionId, int sourceAddress) : base(id, connectionId, sourceAddress)
        {
        }

        public void AddFieldParameter(Parameter parameter)
        {
            // Assigning by id means a second field with the same id replaces the first.
            this._fields[parameter.Id] = parameter;
        }
        public override string MaxRawValueForTemplate
        {
            get { return Convert.ToString(Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterValueType.Structure); }
        }
        public override string MinRawValueForTemplate
        {
            get { return Convert.ToString(Torlalor.INSITE.Kernel.ECMServicesAPI.ParameterValueType.Structure); }
        }

        public int FieldCount { get { return this._fields.Count; } }
        public IEnumerable<int> ParameterIds { get { return this._fields.Keys; } }
        /// <summary>
        /// The string indexer parses the text as an integer id and throws on text that is not a
        /// number or an id that is not present.
        /// </summary>
        public IParameter this[string parameterId] { get { return this._fields[Convert.ToInt32(parameterId)]; } }
        /// <summary>
        /// fetch parameter according to index position 
        /// </summary>
        /// <param name="index">index position number</param>
        public IParameter this[int index] { get { return this._fields.Values.ElementAt(index); } }
    }
}
