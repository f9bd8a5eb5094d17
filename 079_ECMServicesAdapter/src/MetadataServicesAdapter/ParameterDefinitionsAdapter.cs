/*
 * Presents the newer parameter-definitions service to COM clients through the older string-keyed
 * contract. Incoming string IDs are parsed with int.Parse, so a null, non-numeric or out-of-range
 * ID throws instead of yielding false or null. Found definitions are wrapped in
 * ParameterDefinitionAdapter.
 */
using System.Runtime.InteropServices;
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using ECMSERVICESAPILib;

namespace ECMServicesAdapter.MetadataServicesAdapter
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("ECMServices.ParameterDefinitions.1")]
    [Guid("D3E7ECB6-59E4-480C-BDC9-F20C33124628")]
    public class ParameterDefinitionsAdapter : IParameterDefinitionsOld
    {
        private IParameterDefinitions adaptee;

        public ParameterDefinitionsAdapter(IParameterDefinitions adaptee)
        {
            this.adaptee = adaptee;
        }

        #region IParameterDefinitionsOld Members

        public IParameterDefinitionOld GetParameterDefinition(string ParameterID, int ModuleType)
        {
            // The old signature puts the ID first and the adaptee wants the module type first, so
            // ("17", 2) becomes GetParameterDefinition(2, 17); a null result stays null.
            IParameterDefinition definition = adaptee.GetParameterDefinition(ModuleType, int.Parse(ParameterID));
            return definition == null ? null : new ParameterDefinitionAdapter(definition);
        }

        /// <summary>
        /// With an arrayId, whether the parameter is supported in that array.
        /// </summary>
        public bool IsParameterSupported(int ModuleType, string ParameterID, string arrayId)
        {
            // A null or empty arrayId means no array and selects the plain check. Anything else
            // must parse, so "3" calls IsParameterSupportedInArray(type, id, 3).
            if (string.IsNullOrEmpty(arrayId))
            {
                return adaptee.IsParameterSupported(ModuleType, int.Parse(ParameterID));
            }
            return adaptee.IsParameterSupportedInArray(ModuleType, int.Parse(ParameterID), int.Parse(arrayId));
        }
        #endregion
    }
}
