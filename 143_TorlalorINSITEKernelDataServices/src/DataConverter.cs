/*
 * Turns raw values read from a module into array and structure parameter objects. It relies on a
 * metadata service held in a static property, which must be set before any ConvertToArray call
 * because the empty arrays come from its factory. One ConvertToArray fills an array by looking up
 * each of its parameter ids in a group. Another builds one structure per array element and fills
 * each field through ConvertToStructure, which asks the parameter factory to convert each raw
 * value. Array conversion failures are rethrown as INSITEException with the array framework code.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.DataServicesPreGTIS45.DataDefinitions;
using Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;
using Torlalor.INSITE.MessageLogger;
using System;
using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesLanguageConfiguration;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    internal abstract class DataConverter
    {
        

        protected DataConverter()
            : base()
        {
        }

        private static IMetadataServices                            _metadataServices;

        private static DataConverter                                _dataConverter;

        public static IMetadataServices MetadataServices
        {
            get { return _metadataServices; }
            set { _metadataServices = value; }
        }


        public static IArray ConvertToArray(int connectionId, int sourceAddress, int arrayId, IGroup group, 
            ParameterFactory parameterFactory)
        {
            // The factory decides which parameter ids the array holds, and those ids decide which
            // group entries are copied in.
            IArray array = _metadataServices.MetadataFactory.CreateArray(connectionId, sourceAddress, arrayId);

            try
            {
                for (int i = 0; i < array.ArrayParameters.Count; i++)
                {
                    array[i] = group[array.ArrayParameters[i].ParameterId];
                }
            }
            catch
            {
                // The message lists every array parameter id, each padded with a space on both
                // sides, so ids 10 and 20 become " 10  20 " after the source address and slash.
                string parameterString = string.Empty;

                for (int i = 0; i < array.ArrayParameters.Count; i++)
                {
                    parameterString += (" " + Convert.ToString(array.ArrayParameters[i].ParameterId) + " ");
                }

                
                string message = TSID.CpdReadDictionary_Message + " " + sourceAddress + "/" + parameterString;

                throw new INSITEException(TSID.Array_Framework_Exception, message); 
            }

            return array;
        }

        public static void ConvertToArray(DataDefinitions.Array array, IParameterValue arrayValue, ParameterFactory parameterFactory)
        {
            try
            {
                // The same index is used on ParameterDefinitions, arrayValue.ParameterValues and
                // ArrayParameters, so the other two must have at least as many entries as the
                // definitions.
                IParameter[] parameters = new IParameter[array.ParameterDefinitions.Count];

                for (int currentParameterIndex = 0; currentParameterIndex < array.ParameterDefinitions.Count; currentParameterIndex++)
                {
                    Structure structure = parameterFactory.BuildStructure(
                        array.ParameterDefinitions[currentParameterIndex].Id);

                    IList<IParameterValue> structureParameterValues = arrayValue.ParameterValues[currentParameterIndex].ParameterValues;

                    // This loop is bounded by the number of raw values, so the built structure
                    // needs at least that many fields.
                    for (int structureParameterIndex = 0; structureParameterIndex < structureParameterValues.Count; structureParameterIndex++)
                    {
                        // The nested structure is built from the ArrayParameters id at this index,
                        // not from the definition id used for the outer structure.
                        structure.StructureParameters[structureParameterIndex].Value =
                            ConvertToStructure(array.ConnectionId, array.SourceAddress
                                                , array.ArrayParameters[currentParameterIndex].ParameterId,
                            structureParameterValues[structureParameterIndex],
                                parameterFactory); 
                    }

                    parameters[currentParameterIndex] = structure;
                }

                // ArrayParameters is replaced only after every element converts, so a failure part
                // way through leaves the array's previous list in place.
                array.ArrayParameters = parameters;
            }
            catch (Exception ex)
            {
                throw new INSITEException(TSID.Array_Framework_Exception, ex);
            }
        }

        public static IArray ConvertToArray(int connectionId, int sourceAddress, int arrayId, IParameterValue arrayValue,
            ParameterFactory parameterFactory)
        {
            DataDefinitions.Array array;
            // The cast means the factory must return a DataDefinitions.Array; any other IArray
            // throws InvalidCastException here.
            array = (DataDefinitions.Array)_metadataServices.MetadataFactory.CreateArray(connectionId, sourceAddress, arrayId);
            ConvertToArray(array, arrayValue, parameterFactory);

            return array;
        }

        public static IStructure ConvertToStructure(int connectionId, int sourceAddress, int parameterId, IParameterValue structureValue,
                    ParameterFactory parameterFactory)
        {
            IStructure structure = parameterFactory.BuildStructure(parameterId);

            // This loop is bounded by the structure's field count, so structureValue must supply
            // at least that many raw values.
            for (int i = 0; i < structure.StructureParameters.Count; i++)
            {
                structure.StructureParameters[i].Value = parameterFactory.ConvertToEDataParameter(connectionId, sourceAddress, parameterId,
                    structureValue.ParameterValues[i], false);
            }

            return structure;
        }
    }
}
