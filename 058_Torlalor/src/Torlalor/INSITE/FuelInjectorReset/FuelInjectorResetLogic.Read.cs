/*
 * Reads the engine's cylinder count from the ECM in a single request. A fresh add-in factory
 * builds the request for the first selected SAID, and the ECM service fills and sends it. The
 * value string of one instruction in the reply is then parsed into the returned number.
 */
using System;

using ADDINFACTORYAPILib;
using ECMSERVICESAPILib;

using Torlalor.INSITE.CNL.Errors;
using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelInjectorReset
{
    public partial class FuelInjectorResetLogic
    {
        public int ReadInjectorCount()
        {
            var addInFactory = new AddInFactoryClass();
            var resultRetrievedByClientAddIn = addInFactory.InitAndRetrieve(
                                ECMObject.Name,
                                SelectedSAIDs[0],
                                FuelInjectorResetTokens.CylinderCutoutTestNumberOfCylinders,
                                0);

            resultRetrievedByClientAddIn = ECMObject.GetECMData(resultRetrievedByClientAddIn, 5000);

            // A null request from GetECMData yields 1 without contacting the ECM any further.
            if (resultRetrievedByClientAddIn == null)
                return 1;

            resultRetrievedByClientAddIn.AddInstruction(
                    FuelInjectorResetTokens.CylinderCutoutTestNumberOfCylinders,
                    (int)EnumInstructionSet.READ,
                    ConstEcmTypes.U8,
                    0,
                    ConstECMOperationCodes.ECMOPREADASVALUEINUSERUNITS);

            resultRetrievedByClientAddIn.AddInitInstruction(
                    SelectedSAIDs[0],
                    (int)EnumInstructionSet.SELECT,
                    ConstEcmTypes.DSB,
                    0,
                    0);

            resultRetrievedByClientAddIn.AddTerminateInstruction(
                    ECMObject.Name,
                    (int)EnumInstructionSet.RELEASE,
                    ConstEcmTypes.DSB,
                    0,
                    0);

            int returnCode;
            // On a null reply, the service's return code is passed back in place of a count.
            var retVal = ECMObject.WriteECMData(resultRetrievedByClientAddIn, out returnCode);

            if (retVal == null)
            {
                return returnCode;
            }

            string value = null;
            int status;
            // Reads the value string of instruction 1; the status output is ignored.
            retVal.GetInstruction(1, out status, out value);

            // Parsed with the invariant culture, so "6" gives 6. A null string gives 0,
            // non-numeric text throws FormatException, and values above 32767 throw
            // OverflowException.
            returnCode = Convert.ToInt16(value, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            return returnCode;
        }
    }
}
