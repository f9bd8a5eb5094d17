/*
 * Runs the injector reset on a worker thread and reports progress through FeatureStatusUpdated
 * events. Selected injector numbers are first mapped to channel positions from the shell's data
 * broker. One request then arms the reset by writing 1 to the enable and start/stop tokens and
 * queuing an OperationResponse tag per injector. If that succeeds, each injector gets its own
 * request, preceded by a CurrentInjectorFiring event.
 */
using System;
using System.Threading;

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
        /// <summary>
        /// Thread entry matching ParameterizedThreadStart; state is unused, and the injectors come
        /// from _selectedInjectorNumbers as set by ResetInjectors.
        /// </summary>
        private void ResetMethodInvoke(object state)
        {
            var shell = (IInSiteLoaderShell2)ECMObject.Shell;

            // Slot i receives the position of the i-th sorted channel, so at most 256 channels
            // fit; slots for channels of other mask types stay 0.
            int[] positionArray = new int[256];

            var channelInfo = shell.GetDataBrokerChannelInfo();

            // Sorting fixes the order that maps injector numbers to slots below.
            Array.Sort(channelInfo.ChannelList);

            for (var i = 0; i < channelInfo.ChannelList.GetLength(0); ++i)
                if (channelInfo.ChannelList[i].MaskType == ChannelMaskType.PositionNumber)
                    positionArray[i] = (int)channelInfo.ChannelList[i].PositionOrAddress;

            var logPrintOut = "Sel Inj: ";

            // With nothing selected, Completed with injector 0 is raised directly on the field
            // with a null sender, and the method returns before Started.
            if (_selectedInjectorNumbers.GetLength(0) == 0)
            {
                _featureStatusUpdated?.Invoke(null, new FeatureStatusUpdatedEventArgs(InjectorResetStatus.Completed, 0));
                return;
            }

            OnFeatureStatusUpdated(InjectorResetStatus.Started, -1);
            // Blocks this worker thread for 10 seconds after Started, before any request is built.
            Thread.Sleep(10000);

            var temp = new int[_selectedInjectorNumbers.GetLength(0)];

            logPrintOut += _selectedInjectorNumbers[0];
            // Injector numbers are 1-based: injector n takes positionArray[n - 1]. For example,
            // selection {2, 4} gives temp {positionArray[1], positionArray[3]} and log text "Sel
            // Inj: 2, Inj: 4". A number of 0 or above 256 throws IndexOutOfRangeException on this
            // thread.
            temp[0] = positionArray[_selectedInjectorNumbers[0] - 1];

            for (var i = 1; i < _selectedInjectorNumbers.GetLength(0); ++i)
            {
                logPrintOut += ", Inj: " + _selectedInjectorNumbers[i];
                temp[i] = positionArray[_selectedInjectorNumbers[i] - 1];
            }

            EventLogger.WriteEventLog(MessageType.Information, MessageConstant.EventSourceFir, logPrintOut);

            // Used as the status on every failure event, with the service return code carried in
            // the InjectorNumber field.
            var response = InjectorResetStatus.Completed;

            // The body runs once; both continue and break leave it and fall through to the final
            // Completed event.
            for (int count = 0; count < 1; count++)
            {
                int returnCode = 0;

                // Uses the factory created in Init, so Init must have run before the thread
                // starts.
                var resultByClientAddIn = addInFactory.InitAndRetrieve(
                                ECMObject.Name,
                                SelectedSAIDs[0],
                                FuelInjectorResetTokens.StartStop,
                                0);

                resultByClientAddIn = ECMObject.GetECMData(resultByClientAddIn, 5000);

                if (resultByClientAddIn == null)
                    continue;

                // This arming request writes 1 to both the enable and the start/stop tokens.
                resultByClientAddIn.AddInstruction(
                                FuelInjectorResetTokens.InjectorResetEnable,
                                (int)EnumInstructionSet.WRITE, WriteTypesEnum.WRITEDATA,
                                1,
                                ConstECMOperationCodes.ECMOPWRITEASVALUEINUSERUNITS);


                resultByClientAddIn.AddInstruction(
                                FuelInjectorResetTokens.StartStop,
                                (int)EnumInstructionSet.WRITE,
                                WriteTypesEnum.WRITEDATA,
                                1,
                                ConstECMOperationCodes.ECMOPWRITEASVALUEINUSERUNITS);

                resultByClientAddIn.AddInitInstruction(
                                SelectedSAIDs[0],
                                (int)EnumInstructionSet.SELECT,
                                ConstEcmTypes.DSB,
                                0,
                                0);

                resultByClientAddIn.AddTerminateInstruction(
                                ECMObject.Name,
                                (int)EnumInstructionSet.RELEASE,
                                ConstEcmTypes.DSB,
                                0,
                                0);

                // Queues one OperationResponse tag instruction per selected injector, all with
                // identical arguments.
                for (var i = 0; i < temp.GetLength(0); ++i)
                {
                    resultByClientAddIn.AddProtocolInstructionEx(
                                    (int)EnumInstructionSet.TAGINFORMATION,
                                    0,
                                    (byte)ParameterType.PARAMTYPEINT21,
                                    null,
                                    SelectedSAIDs[0],
                                    FuelInjectorResetTokens.OperationResponse,
                                    0,
                                    5);
                }

                resultByClientAddIn = ECMObject.GetECMData(resultByClientAddIn, 5000);

                var results1 = ECMObject.WriteECMData(resultByClientAddIn, out returnCode);

                if (resultByClientAddIn == null)
                    break;

                // A null reply or any code other than NoError ends the run with an event carrying
                // that code, and the per-injector writes are skipped.
                if (results1 == null || returnCode != (int)ECMServicesErrorCodes.NoError)
                {
                    OnFeatureStatusUpdated(response, returnCode);
                    break;
                }


                for (var i = 0; i < temp.GetLength(0); ++i)
                {
                    // Tells listeners which injector is about to be reset, before its request is
                    // sent.
                    OnInjectorNumberUpdated(_selectedInjectorNumbers[i]);

                    var resultRetrievedByClientAddIn = addInFactory.InitAndRetrieve(
                                    ECMObject.Name,
                                    SelectedSAIDs[0],
                                    FuelInjectorResetTokens.StartStop,
                                    0);

                    resultRetrievedByClientAddIn = ECMObject.GetECMData(resultRetrievedByClientAddIn, 5000);

                    // If the request cannot be built or reports an error code, this injector is
                    // skipped without an event and the loop moves on.
                    if (resultRetrievedByClientAddIn != null && ((IServiceResult2)resultRetrievedByClientAddIn).GetErrorCode() == 0)
                    {
                        // The channel position, not the injector number, is written to the enable
                        // token.
                        resultRetrievedByClientAddIn.AddInstruction(
                                        FuelInjectorResetTokens.InjectorResetEnable,
                                        (int)EnumInstructionSet.WRITE,
                                        WriteTypesEnum.WRITEDATA,
                                        temp[i],
                                        ConstECMOperationCodes.ECMOPWRITEASVALUEINUSERUNITS);

                        // Writes 3 to start/stop here, where the arming request wrote 1.
                        resultRetrievedByClientAddIn.AddInstruction(
                                        FuelInjectorResetTokens.StartStop,
                                        (int)EnumInstructionSet.WRITE,
                                        WriteTypesEnum.WRITEDATA,
                                        3,
                                        ConstECMOperationCodes.ECMOPWRITEASVALUEINUSERUNITS);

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

                        resultRetrievedByClientAddIn.InstructionResultType = RequestedInstructionResultType.RESULTTYPEDATA;

                        resultRetrievedByClientAddIn = ECMObject.GetECMData(resultRetrievedByClientAddIn, 5000);

                        results1 = ECMObject.WriteECMData(resultRetrievedByClientAddIn, out returnCode);

                        if (resultRetrievedByClientAddIn == null)
                            break;

                        // A failed write stops the remaining injectors. The Completed event below
                        // is still raised afterwards, so listeners see two events.
                        if (results1 == null || returnCode != (int)ECMServicesErrorCodes.NoError)
                        {
                            OnFeatureStatusUpdated(response, returnCode);
                            break;
                        }
                    }
                }
            }

            // Raised last with -1 on every path except an empty selection, including after a
            // reported failure.
            OnFeatureStatusUpdated(InjectorResetStatus.Completed, -1);
        }
    }
}
