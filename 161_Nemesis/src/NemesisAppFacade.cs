/*
 * Keeps a single process-wide facade over the simulator libraries: creating it checks licence
 * certification of files next to the assembly, then Initialize verifies code integrity and builds
 * the event factory, task dispatcher, application manager, config encryption and datalink
 * configuration. Callers register named simulated devices in simDevices, load and save encrypted
 * device configurations through DeviceManager, start and stop simulations, attach event responses
 * and read or write parameter values by id or name. Lookups of an unknown device name raise
 * KeyNotFoundException, which most public methods turn into a NemesisException. Data received by a
 * registered device is re-raised through SimulatorDataReceived under the name it was registered
 * with. A GTIS4 boot device and application device can be paired through runLocation, so that a
 * DeviceSwitch event from one starts its partner and stops itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NemesisCore;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using StringPairs;
using EventRecords;

namespace Nemesis
{
    /// <summary>
    /// This class provides simplified interface for application to use libraries. There are methods
    /// for developing, editing and executing Device and Application scenarios. 
    /// </summary>
    public class NemesisAppFacade : IDisposable
    {

        /// <summary>
        /// The one facade, created lazily by Instance under _syncObj and set back to null by
        /// Dispose, after which the next Instance call builds a fresh object and repeats every
        /// licence and initialization check.
        /// </summary>
        static private NemesisAppFacade _instance = null;
        /// <summary>
        /// Turns task parameter objects into NemesisCore.Task objects in GetEventReponses; it is
        /// created only in Initialize.
        /// </summary>
        private TaskBuilders.TaskDispatcher taskDispatcher = null;
        /// <summary>
        /// Creates new events for AddEventResponse and modifies existing ones for
        /// UpdateEventResponse, each time against the target device's DataManager.
        /// </summary>
        private EventFactory eventFactory = null;
        /// <summary>
        /// Cbf file paths that ValidateCBFFile has found on disk, each stored once; entries are
        /// only ever added, never removed.
        /// </summary>
        private List<string> cbfLs = null;
        /// <summary>
        /// Registered simulated devices keyed by the caller's chosen name; the code throughout
        /// casts each value to ProtocolSimDevice to reach SimID, DataManager and the events.
        /// </summary>
        private Dictionary<string, SimDevice> simDevices = null;
        /// <summary>
        /// Datalink configuration captured from ApplicationManager at the end of a successful
        /// Initialize and handed out unchanged by GetDatalinkConfiguration.
        /// </summary>
        private DatalinkConfiguration _dlc = null;
        /// <summary>
        /// Guards creation of _instance in Instance and the teardown in Dispose(bool); no other
        /// method takes this lock.
        /// </summary>
        private static object _syncObj = new object();
        /// <summary>
        /// Decrypts configuration files on load and encrypts them on save; it is created in
        /// Initialize only after every check has passed.
        /// </summary>
        private ConfigEncryption configEncryption = null;
        /// <summary>
        /// Set by the first Dispose(bool) call so that later calls do nothing.
        /// </summary>
        private bool cleanedUp;
        /// <summary>
        /// Maps the SimID of each device in a GTIS4 pair to a StringPair whose First is that
        /// device's own registered name and Second is its partner's name; SwitchRunLocation reads
        /// it to find the device to start.
        /// </summary>
        private Dictionary<int, StringPair> runLocation;
        /// <summary>
        /// Which half of the GTIS4 pair StartGTIS4DeviceSimulation started last; SwitchRunLocation
        /// does not update it.
        /// </summary>
        private SimulatorRunLocation currentRunLocation = SimulatorRunLocation.BootROM;

        /// <summary>
        /// Event generated on receiving data on a simulated device.
        /// </summary>
        public event SimulatorDataReceivedEventHandler SimulatorDataReceived;
        
        /// <summary>
        /// Static properties to retrieve the singleton instance of the class on which the methods can be accessed.
        /// </summary>
        public static NemesisAppFacade Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The check and the construction both run inside the lock, so concurrent first
                // calls build at most one facade. If the constructor throws (licence or
                // initialization failure), _instance stays null and the exception reaches the
                // caller, so the next call tries again from scratch.
                lock (_syncObj)
                {
                    if (null == _instance)
                    {
                        _instance = new NemesisAppFacade();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Private Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NemesisAppFacade()
        {
            // The collections are created before the licence checks so that a facade that throws
            // still has valid empty containers.
            cbfLs = new List<string>();
            simDevices = new Dictionary<string, SimDevice>();
            runLocation = new Dictionary<int, StringPair>();

            // The directory of this assembly is joined with a name from the string table and must
            // be certified by NemesisLicense; a failure throws here, before Initialize, so none of
            // the libraries are initialized.
            string assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (false == NemesisLicense.Instance.isCertified(assemblyLocation + LookupString(486)))
                 { throw new NemesisException("Simulator functionality is not supported by the current NEMESIS license", NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.FUNCTIONAL_ERROR); }
            // A second certified file in the same directory is required; both must pass for
            // construction to continue.
            assemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (false == NemesisLicense.Instance.isCertified(assemblyLocation + LookupString(572)))
                { throw new NemesisException("Simulator functionality is not supported by the current NEMESIS license", NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.FUNCTIONAL_ERROR); }

            // Initialize adds a code integrity check and a third licence check before the
            // libraries are set up.
            this.Initialize();
        }

        /// <summary>
        /// Disposes the Simulator and all of its resources
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Uses the same lock as Instance, so disposal cannot interleave with creation of a new
            // facade.
            lock (_syncObj)
            {
                if (!cleanedUp)
                {
                    // Only the managed path, and only while this object is still the singleton,
                    // uninitializes ApplicationManager; with disposing false the singleton
                    // reference is just cleared.
                    if (disposing)
                    {
                        if (_instance != null)
                        {
                            ApplicationManager.Instance.Uninitialize();
                        }
                    }
                    // Registered devices, event subscriptions and runLocation entries are left as
                    // they are; only the singleton link is dropped, and cleanedUp stops a second
                    // call from uninitializing again.
                    _instance = null;
                    cleanedUp = true;
                }
            }
        }

        //PUBLIC METHODS

        /// <summary>
        ///  Get the Datalink information from all mounted DLAs
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DatalinkConfiguration GetDatalinkConfiguration()
        {
            // Returns the object captured during Initialize; nothing here refreshes it after DLAs
            // change.
            return this._dlc;
        }

        /// <summary>
        /// Adds a simulated device for the given device configuration
        /// </summary>
        /// <param name="simulatorDeviceName"></param>
        /// <param name="deviceConfig"></param>
        /// <exception cref="NemesisException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSimDevice(string simulatorDeviceName, DeviceConfigParameters deviceConfig)
        {
            // Checks run in a fixed order: null name, null config, duplicate name, then device
            // validation; each failure throws a NemesisException and nothing is registered.
            SimDevice simDev = null;
            
            if (simulatorDeviceName != null)
            {
                if (null != deviceConfig)
                {
                    if (!simDevices.ContainsKey(simulatorDeviceName))
                    {
                        // ValidateDeviceConfiguration itself throws for a missing cbf file or
                        // missing DLA fields; a result of -1 is treated here as an invalid
                        // configuration. For example a GTIS4 config returns 0 under an interactive
                        // licence and passes, while under a non-interactive licence it returns -1
                        // and is rejected.
                        if (-1 != this.ValidateDeviceConfiguration(deviceConfig))
                        {
                            // A device already selected in DeviceManager, for example by a prior
                            // load, is reused and registered under the new name unless another name
                            // holds it already. Its config fields are then overwritten with the
                            // values passed in. Otherwise a new ProtocolSimDevice is made.
                            if (null != DeviceManager.Instance.CurrentSelectedDevice && !simDevices.ContainsValue(DeviceManager.Instance.CurrentSelectedDevice))
                            {
                                simDev = DeviceManager.Instance.CurrentSelectedDevice;
                            }
                            else
                            {
                                simDev = new ProtocolSimDevice();
                            }

                            // All seven configuration fields are overwritten from deviceConfig, so
                            // a reused device loaded from a file takes the caller's values, not
                            // the file's.
                            simDev.DeviceConfig.DlaVendor = deviceConfig.DlaVendor;
                            simDev.DeviceConfig.DlaDeviceName = deviceConfig.DlaDeviceName;
                            simDev.DeviceConfig.DeviceType = deviceConfig.DeviceType;
                            simDev.DeviceConfig.ByteOrder = deviceConfig.ByteOrder;
                            simDev.DeviceConfig.CbfFilePath = deviceConfig.CbfFilePath;
                            simDev.DeviceConfig.DeviceAddr = deviceConfig.DeviceAddress;
                            ((DeviceConfig)simDev.DeviceConfig).J1939Name = deviceConfig.J1939Name;

                            (simDev as ProtocolSimDevice).DataReceived += new DataReceivedEventHandler(NemesisAppFacade_DataReceived);
                            // Because DataReceived was subscribed just above, data arriving on
                            // this device from now on is forwarded through SimulatorDataReceived
                            // under simulatorDeviceName.
                            simDevices.Add(simulatorDeviceName, simDev);
                        }
                        else
                        {
                            throw CreateException(NemesisCoreErrors.NEMESIS_INVALID_DEVCONFIG_PARAMETERS, NemesisExceptionCode_t.INVALID_DEVICE_CONFIG, NemesisErrorType_t.DEVICE_ERROR);
                        }
                    }
                    else
                    {
                        throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_SIM_DEV_ID_EXISTS, NemesisExceptionCode_t.DEVICE_ALREADY_EXISTS, NemesisErrorType_t.DEVICE_ERROR);
                    }
                }
                else
                {
                    // A null deviceConfig is reported with a message taken from the string table.
                    throw CreateException(LookupString(940), NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
                }
            }
            else
            {
                throw CreateException(LookupString(616), NemesisExceptionCode_t.INVALID_ARGUMENTS, NemesisErrorType_t.NULL_ARGUMENT_ERROR);
            }
        }

        /// <summary>
        /// Deletes a simulated device for the given device configuration
        /// </summary>
        /// <param name="simulatorDeviceName"></param>
        /// <exception cref="NemesisException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSimDevice(string simulatorDeviceName)
        {
            // A null name makes the dictionary throw ArgumentNullException, which is not turned
            // into a NemesisException here. Unsubscribing with a freshly made delegate works
            // because delegates compare equal by target and method; DeleteSimInfo runs before the
            // name is removed from simDevices.
            if (simDevices.ContainsKey(simulatorDeviceName))
            {
                (simDevices[simulatorDeviceName] as ProtocolSimDevice).DataReceived -= new DataReceivedEventHandler(NemesisAppFacade_DataReceived);
                (simDevices[simulatorDeviceName] as ProtocolSimDevice).DeleteSimInfo();
                simDevices.Remove(simulatorDeviceName);
            }
            else
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_SIM_DEVICE_UNKNOWN, NemesisExceptionCode_t.SIM_DEVICE_ERR, NemesisErrorType_t.DEVICE_ERROR);
            }
        }

        /// <summary>
        /// Starts execution of all sim devices that are not currently running
        /// </summary>
        /// <exception cref="NemesisException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSimulation()
        {

            SimDevice simDev = null;

            // Walks DeviceManager's list rather than simDevices, so devices that were loaded from
            // a configuration but never registered through AddSimDevice are started too; each one
            // is cast to ProtocolSimDevice.
            for (int count = 0; count < DeviceManager.Instance.DeviceList.Count; count++)
            {
                simDev = (ProtocolSimDevice)DeviceManager.Instance.DeviceList[count];

                DeviceConfig devConf = simDev.DeviceConfig as DeviceConfig;
                // The device's current config is copied into a DeviceConfigParameters because
                // ValidateDeviceConfiguration takes that type; validation runs again for every
                // device on every call.
                DeviceConfigParameters deviceConfig = new DeviceConfigParameters(devConf.DlaVendor, devConf.DlaDeviceName, devConf.ByteOrder, devConf.DeviceType, devConf.CbfFilePath, devConf.DeviceAddr, devConf.J1939Name);
                // Validation comes first in the condition, so it runs, and can throw, even for
                // devices already running. A throw ends the loop, leaving devices earlier in the
                // list started and later ones not.
                if ((-1 != this.ValidateDeviceConfiguration(deviceConfig)) && (!simDev.IsRunning))
                {
                    simDev.StartSimulation();
                }
            }
        }

        /// <summary>
        ///  Starts execution of only the given sim device.
        /// </summary>
        /// <param name="simulatorDeviceName"></param>
        /// <exception cref="NemesisException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSimulation(string simulatorDeviceName)
        {
            try
            {
                // An unregistered name raises KeyNotFoundException here, which the catch below
                // reports as a NemesisException.
                SimDevice simDev = (ProtocolSimDevice)simDevices[simulatorDeviceName];
                DeviceConfig devConf = simDev.DeviceConfig as DeviceConfig;
                DeviceConfigParameters deviceConfig = new DeviceConfigParameters(devConf.DlaVendor, devConf.DlaDeviceName, devConf.ByteOrder, devConf.DeviceType, devConf.CbfFilePath, devConf.DeviceAddr, devConf.J1939Name);
                
                // GTIS4 devices are started without validation, unlike in the parameterless
                // overload; so a GTIS4 device that ValidateDeviceConfiguration would reject with
                // -1 under a non-interactive licence can still be started through this overload.
                if (DeviceTypes.GTIS4 == devConf.DeviceType)
                {
                    if (!simDev.IsRunning)
                    {
                        simDev.StartSimulation();
                    }
                }
                else if ((-1 != this.ValidateDeviceConfiguration(deviceConfig)) && (!simDev.IsRunning))
                {
                    simDev.StartSimulation(); 
                }
            }
            catch (KeyNotFoundException)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
        }

        /// <summary>
        /// Stops execution of only the given sim device.
        /// </summary>
        /// <param name="simulatorDeviceName"></param>
        /// <exception cref="NemesisException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopSimulation(string simulatorDeviceName)
        {
            // Unlike the parameterless overload, this one does not check IsRunning before
            // stopping; a KeyNotFoundException from anywhere inside the try is reported as an
            // unknown device.
            try
            {
                (simDevices[simulatorDeviceName]).StopSimulation();
            }
            catch (KeyNotFoundException)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
        }

        /// <summary>
        /// Stops execution of all sim devices that are currently running
        /// </summary>
        /// <exception cref="NemesisException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopSimulation()
        {
            // Uses DeviceManager's list, so unregistered loaded devices are stopped as well; only
            // devices reporting IsRunning are stopped.
            for (int count = 0; count < DeviceManager.Instance.DeviceList.Count; count++)
            {
                if ((DeviceManager.Instance.DeviceList[count]).IsRunning)
                {
                    (DeviceManager.Instance.DeviceList[count]).StopSimulation();
                }
            }
        }

        /// <summary>
        /// This function provide a way to add the Event and the respective actions to be taken by the nemesis software on occurance of that event.
        /// </summary>
        /// <param name="eventTask">EventResponsesParameters object holding the details of the event and its responses.</param>
        /// <param name="simulatorDeviceName">To provided the device on which the actions are to be taken associated with the event.</param>
        /// <exception cref="NemesisException">It throws NemesisException if it fails to add Event Tasks.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEventResponse(EventResponsesParameters eventTask, string simulatorDeviceName)
        {
            // The licence is checked before the arguments, so an unlicensed call reports a licence
            // error even when eventTask or the name is null.
            if (NemesisLicense.Instance.SupportedInteractive)
            {
                if (null != eventTask)
                {
                    if (simulatorDeviceName != null)
                    {
                        try
                        {
                            // A registered value that is not a ProtocolSimDevice gives null here
                            // and then a NullReferenceException, which the SystemException catch
                            // reports.
                            ProtocolSimDevice simDevice = simDevices[simulatorDeviceName] as ProtocolSimDevice;

                            // The event is built fresh with ManipulationType.Create and bound to
                            // the device's DataManager, so parameters it refers to are resolved
                            // against that device.
                            NemesisCore.Event evnt = eventFactory.CreateEvent(null, eventTask.Event, (DataManager)((ProtocolSimDevice)simDevice).DataManager, ManipulationType.Create);
                            // GetEventReponses is given a null task list, so every response task
                            // is created new. The value returned by AddEventTask is stored in
                            // eventTask through SetOrder; RemoveEventResponse and
                            // UpdateEventResponse find the entry by that value, so callers must
                            // pass the same eventTask object back to them.
                            eventTask.SetOrder(((NemesisCore.ResponseManager)(simDevice.NemesisCoreResponseManager)).AddEventTask(evnt, new NemesisCore.ResponseTask(GetEventReponses(eventTask.ResponseTasks, null, simulatorDeviceName), eventTask.IsAutoRun, (simDevices[simulatorDeviceName] as ProtocolSimDevice).SimID)));
                        }
                        catch (KeyNotFoundException)
                        {
                            throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
                        }
                        catch (NemesisException e)
                        {
                            // Rethrown with a fixed code and type but with the original message,
                            // file and line.
                            throw new NemesisException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER, e.getFileName(), e.getLineNumber());
                        }
                        catch (SystemException e)
                        {
                            // KeyNotFoundException is also a SystemException, so its catch has to
                            // stay above this one to keep the unknown-device code.
                            throw CreateException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER);
                        }
                    }
                    else
                    {
                        throw CreateException(NemesisCoreErrors.NEMESIS_SIMDEVICE_NAME_NULL, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
                    }
                }
                else
                {
                    throw CreateException(NemesisCoreErrors.NEMESIS_NULL_ARG_ERR, NemesisExceptionCode_t.INVALID_ARGUMENTS, NemesisErrorType_t.NULL_ARGUMENT_ERROR);
                }
            }
            else
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_LICENSE_EXPIRED_ERR, NemesisExceptionCode_t.LICENSE_ERROR, NemesisErrorType_t.LICENSE_ERROR);
            }
        }

        /// <summary>
        /// This function removes the event response added using the AddEventResponse function
        /// </summary>
        /// <param name="eventTask"></param>
        /// <param name="simulatorDeviceName"></param>
        /// <exception cref="NemesisException"></exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveEventResponse(EventResponsesParameters eventTask, string simulatorDeviceName)
        {
            // Unlike adding and updating, removal has no licence check. The entry is found only by
            // the order value that AddEventResponse stored in eventTask.
            if (null != eventTask)
            {
                if (simulatorDeviceName != null)
                {
                    try
                    {
                        ((NemesisCore.ResponseManager)((ProtocolSimDevice)simDevices[simulatorDeviceName]).NemesisCoreResponseManager).RemoveEvent(eventTask.GetOrder());
                    }
                    catch (KeyNotFoundException)
                    {
                        throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
                    }
                }
                else
                {
                    throw CreateException(NemesisCoreErrors.NEMESIS_SIMDEVICE_NAME_NULL, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
                }
            }
            else
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_NULL_ARG_ERR, NemesisExceptionCode_t.INVALID_ARGUMENTS, NemesisErrorType_t.NULL_ARGUMENT_ERROR);
            }
        }

        /// <summary>
        /// This function updates the responses of the give event.
        /// </summary>
        /// <param name="eventTask">EventResponsesParameters object holding the details of the event and its responses.</param>
        /// <param name="simulatorDeviceName">To provided the device on which the actions are to be taken associated with the event.</param>
        /// <exception cref="NemesisException"> It throws NemesisException if it fails to update Event Tasks.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateEventResponse(EventResponsesParameters eventTask, string simulatorDeviceName)
        {
            // eventTask is not null-checked here; a null eventTask or name ends up as a
            // SystemException and is reported through the last catch.
            if (NemesisLicense.Instance.SupportedInteractive)
            {
                try
                {
                    NemesisCore.Event oldEvent = null;
                    NemesisCore.ResponseTask task = null;

                    ProtocolSimDevice simDevice = simDevices[simulatorDeviceName] as ProtocolSimDevice;

                    // Matches response-manager entries whose eventId equals the order stored by
                    // AddEventResponse; the query is lazy, so Count and ElementAt each run it
                    // again.
                    IEnumerable<KeyValuePair<NemesisCore.ResponseManager.EventData, NemesisCore.Task>> filterdTaskData = 
                        ((SimDevice)simDevice).NemesisCoreResponseManager.EventList.Where(eventData => 
                        eventData.Key.eventId == eventTask.GetOrder());

                    if (filterdTaskData.Count() > 0)
                    {
                        // If several entries share the id, only the first is updated.
                        var firstItem = filterdTaskData.ElementAt(0);
                        oldEvent = firstItem.Key.eventTrigger;
                        task = firstItem.Value as NemesisCore.ResponseTask;
                    }
                    else
                    {
                        // This NemesisException is caught by the handler below and rethrown with
                        // the same code and type, so the caller still gets "Event response not
                        // found".
                        throw CreateException("Event response not found", NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER);
                    }

                    // ManipulationType.Modify applies the new event description to the existing
                    // trigger instead of registering a new event.
                    NemesisCore.Event evnt = eventFactory.CreateEvent(oldEvent, eventTask.Event, (DataManager)simDevice.DataManager, ManipulationType.Modify);
                    // Each new task parameter is paired by index with an existing task. For
                    // example, three existing tasks and two parameters modify the first two and
                    // the list becomes those two; three parameters against two tasks make
                    // ElementAt throw ArgumentOutOfRangeException, reported as a NemesisException.
                    task.TaskList = GetEventReponses(eventTask.ResponseTasks, task.TaskList, simulatorDeviceName);
                }
                catch (KeyNotFoundException)
                {
                    throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
                }
                catch (NemesisException e)
                {
                    throw new NemesisException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER, e.getFileName(), e.getLineNumber());
                }
                catch (SystemException e)
                {
                    throw CreateException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER);
                }
            }
            else
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_LICENSE_EXPIRED_ERR, NemesisExceptionCode_t.LICENSE_ERROR, NemesisErrorType_t.LICENSE_ERROR);
            }
        }

        /// <summary> 
        /// This function loads configuration from the specified device configuration file.
        /// </summary>
        /// <param name="filePath">The file path of the device configuration file.</param>
        /// <returns>device config params</returns>
        /// <exception cref="NemesisException">It throws nem exception if desired device config params are not present in the specified file path or if they are not found valid.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceConfigParameters LoadDeviceConfiguration(string filePath)
        {
            // The file is decrypted and parsed by DeviceManager, which then holds the loaded
            // devices; the result describes only DeviceManager's current selected device. Nothing
            // is registered in simDevices, but a later AddSimDevice picks up that selected device
            // if no name holds it yet.
            DeviceConfigParameters deviceConfig = null;

            try
            {
                using (FileStream inpFile = File.OpenRead(filePath))
                {
                    using (TextReader rdr = new StreamReader(this.DecryptConfigFile(inpFile)))
                    {
                        DeviceManager.Instance.LoadConfiguration(rdr);
                        inpFile.Flush();
                    }
                }

                // If the load leaves no selected device, the null reference here is caught by the
                // general catch and reported as a configuration load failure.
                DeviceConfig deviceConf = DeviceManager.Instance.CurrentSelectedDevice.DeviceConfig;
                deviceConfig = new DeviceConfigParameters(deviceConf.DlaVendor, deviceConf.DlaDeviceName, deviceConf.ByteOrder, deviceConf.DeviceType, deviceConf.CbfFilePath, deviceConf.DeviceAddr, deviceConf.J1939Name);
            }
            catch (NemesisException ex)
            {
                deviceConfig = null;
                // The NemesisException is rebuilt with its own code, type, file and line, so the
                // caller sees the original failure details.
                throw new NemesisException(ex.Message, ex.getExceptionCode(), ex.getErrorType(), ex.getFileName(), ex.getLineNumber());
            }
            catch
            {
                // Any other failure, such as a missing file, decryption failure or parse error,
                // becomes one load-failed error.
                deviceConfig = null;
                throw CreateException(NemesisCoreErrors.NEMESIS_CONFIG_LOAD_FAILED_ERROR, NemesisExceptionCode_t.INITIALIZATION_ERROR, NemesisErrorType_t.COMMUNICATION_ERROR);
            }

            return deviceConfig;
        }

        /// <summary>
        /// This function loads device configurations from the configuration file.
        /// </summary>
        /// <param name="filePath">The file that contains device configuration.</param>
        /// <returns>array of device configs</returns>
        /// <exception cref="NemesisException">It throws nem exception if the configuration file cannot be loaded.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceConfigParameters[] LoadConfiguration(string filePath)
        {
            // Same load path as LoadDeviceConfiguration, but the result covers every device in
            // DeviceManager's list; here any load failure, a NemesisException included, is
            // reported as load-failed.
            DeviceConfigParameters[] deviceConfig = null;
            int count = 0;

            try
            {
                using (FileStream inpFile = File.OpenRead(filePath))
                {
                    using (TextReader rdr = new StreamReader(this.DecryptConfigFile(inpFile)))
                    {
                        DeviceManager.Instance.LoadConfiguration(rdr);
                        inpFile.Flush();
                    }
                }
            }
            catch
            {
                deviceConfig = null;
                throw CreateException(NemesisCoreErrors.NEMESIS_CONFIG_LOAD_FAILED_ERROR, NemesisExceptionCode_t.INITIALIZATION_ERROR, NemesisErrorType_t.COMMUNICATION_ERROR);
            }

            // Conversion runs outside the try, so errors here are not wrapped; an empty device
            // list gives an empty array, not null.
            deviceConfig = new DeviceConfigParameters[DeviceManager.Instance.DeviceList.Count()];

            for (count = 0; count < DeviceManager.Instance.DeviceList.Count(); count++)
            {
                DeviceConfig deviceConf = DeviceManager.Instance.DeviceList[count].DeviceConfig as DeviceConfig;
                deviceConfig[count] = new DeviceConfigParameters(deviceConf.DlaVendor, deviceConf.DlaDeviceName, deviceConf.ByteOrder, deviceConf.DeviceType, deviceConf.CbfFilePath, deviceConf.DeviceAddr, deviceConf.J1939Name);
            }

            return deviceConfig;
        }

        /// <summary>
        /// This function saves all current device configurations into the specified configuration file.
        /// </summary>
        /// <param name="filePath">The output file path .</param>
        /// <param name="simulatorDeviceName">The simulated device to select as current device.</param>
        /// <exception cref="NemesisException">It throws nem exception if desired device config params are not available in the simulator.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveDeviceConfiguration(string filePath, string simulatorDeviceName)
        {
            // The named device is made DeviceManager's current selected device and stays selected
            // after the call; the configuration is written to memory first and then encrypted into
            // the file.
            try
            {
                ProtocolSimDevice simDev = simDevices[simulatorDeviceName] as ProtocolSimDevice;
                try
                {
                    using (var stream = new MemoryStream())
                    {
                        // The writer is not disposed, which keeps the MemoryStream open for
                        // encryption; the Flush below is needed so the buffered text actually
                        // reaches the stream before it is encrypted.
                        var writer = new StreamWriter(stream);
                        DeviceManager.Instance.CurrentSelectedDevice = simDev;
                        DeviceManager.Instance.SaveConfiguration(writer);
                        writer.Flush();

                        // File.Create creates or truncates the target before encryption runs, so
                        // an existing file is replaced even if encryption then reports failure.
                        using (var fileStream = File.Create(filePath))
                        {
                            if (false == configEncryption.EncryptFile(stream, fileStream))
                            {
                                // This NemesisException is caught a few lines below and rethrown
                                // with the invalid-path text put in front of its message.
                                throw CreateException(NemesisCoreErrors.NEMESIS_CONFIG_ENCRY_FAILED_ERROR, NemesisExceptionCode_t.ENCRYPTION_ERROR, NemesisErrorType_t.CONFIGURATION_ERROR);
                            }
                            fileStream.Flush();
                        }
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Every I/O and argument failure gets the same code;
                    // DirectoryNotFoundException and PathTooLongException derive from IOException,
                    // so they must stay above its catch to be reached.
                    throw CreateException(string.Concat(NemesisCoreErrors.NEMESIS_CBF_FILE_INVALID_PATH, ex.Message), NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.COMMUNICATION_ERROR);
                }
                catch (ArgumentException ex)
                {
                    throw CreateException(string.Concat(NemesisCoreErrors.NEMESIS_CBF_FILE_INVALID_PATH, ex.Message), NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.COMMUNICATION_ERROR);
                }
                catch (PathTooLongException ex)
                {
                    throw CreateException(string.Concat(NemesisCoreErrors.NEMESIS_CBF_FILE_INVALID_PATH, ex.Message), NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.COMMUNICATION_ERROR);
                }
                catch (DirectoryNotFoundException ex)
                {
                    throw CreateException(string.Concat(NemesisCoreErrors.NEMESIS_CBF_FILE_INVALID_PATH, ex.Message), NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.COMMUNICATION_ERROR);
                }
                catch (IOException ex)
                {
                    throw CreateException(string.Concat(NemesisCoreErrors.NEMESIS_CBF_FILE_INVALID_PATH, ex.Message), NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.COMMUNICATION_ERROR);
                }
                catch (NotSupportedException ex)
                {
                    throw CreateException(string.Concat(NemesisCoreErrors.NEMESIS_CBF_FILE_INVALID_PATH, ex.Message), NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.COMMUNICATION_ERROR);
                }
                catch (NemesisException ex)
                {
                    throw CreateException(string.Concat(NemesisCoreErrors.NEMESIS_CBF_FILE_INVALID_PATH, ex.Message), NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.COMMUNICATION_ERROR);
                }
            }
            catch (KeyNotFoundException)
            {
                // Only an unknown device name reaches this outer catch; every other failure is
                // handled by the inner handlers.
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
        }

        /// <summary>
        /// Method to Set Value for a parameter specified with its ID.
        /// </summary>
        /// <param name="parameterId">The ID of the parameter for which the value needs to be configured.</param>
        /// <param name="value"> The value to be configured for the parameter.</param>
        /// <exception cref="NemesisException">it throws nem exception if invalid parameterID found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameterValue(UInt32 parameterId, string value, string simulatorDeviceName, string formula = "")
        {
            // The licence is checked before the device lookup, so an unlicensed call fails the
            // same way whatever the name.
            if (!NemesisLicense.Instance.SupportedInteractive)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_LICENSE_EXPIRED_ERR, NemesisExceptionCode_t.LICENSE_ERROR, NemesisErrorType_t.LICENSE_ERROR);
            }
            try
            {
                ProtocolSimDevice simDevice = simDevices[simulatorDeviceName] as ProtocolSimDevice;
                // The ParameterData is bound to the device's DataManager; after ParamId is set, a
                // null ParamName is taken to mean that the id is unknown to that device.
                ParameterData param = new ParameterData((DataManager)((ProtocolSimDevice)simDevice).DataManager);
                param.ParamId = parameterId;
                if (null != param.ParamName)
                {
                    param.ParamFormula = formula;
                    // Formula is applied before the value, and a value that reads back as null is
                    // reported with a message from the string table, with no parameter added to
                    // the device.
                    param.Value = value;
                    if (null != param.Value)
                    {
                        simDevice.AddParameter(param);
                    }
                    else
                    {
                        throw CreateException(LookupString(2668), NemesisExceptionCode_t.GENERAL_ERROR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
                    }
                }
                else
                {
                    throw CreateException(NemesisCoreErrors.NEMESIS_ARG_UNKNOWN_PARAMETER, NemesisExceptionCode_t.UNKNOWN_PARAMETER, NemesisErrorType_t.OUT_OF_RANGE_ERROR);

                }
            }
            catch (KeyNotFoundException)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
        }

        /// <summary>
        /// Method to Set Value for a parameter specified with its Name.
        /// </summary>
        /// <param name="parameterName">the name of the parameter for which value needs to be configured.</param>
        /// <param name="value"> the value to be configured for the parameter.</param>
        /// <exception cref="NemesisException">it throws nem exception if invalid parameterName found.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetParameterValue(string parameterName, string value, string simulatorDeviceName, string formula = "")
        {

            try
            {
                // The name is resolved to an id through the device's DataManager and the id
                // overload does the rest, including the licence check, which therefore runs after
                // the name lookup.
                UInt32 parameterId = ((DataManager)(simDevices[simulatorDeviceName] as ProtocolSimDevice).DataManager).GetParameterId(parameterName);
                SetParameterValue(parameterId, value, simulatorDeviceName, formula);
            }
            catch (KeyNotFoundException)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
        }

        /// <summary>
        /// Method to get the value set for a parameter specified with its ID.
        /// </summary>
        /// <param name="parameterId">The ID of the parameter for which the value needs to be read.</param>
        /// <returns> The value set for the parameter.</returns>
        /// <exception cref="NemesisException">it throws nem exception if the simulated device is unknown.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetParameterValue(UInt32 parameterId, string simulatorDeviceName)
        {
            string value = null;
            try
            {
                // Reading has no licence check; the value comes back as text from the device's
                // DataManager.
                value = ((DataManager)(simDevices[simulatorDeviceName] as ProtocolSimDevice).DataManager).GetStringParameterValue(parameterId);
            }
            catch (KeyNotFoundException)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
            return value;
        }

        /// <summary>
        /// Method to get the value set for a parameter specified with its name.
        /// </summary>
        /// <param name="parameterName">The name of the parameter for which the value needs to be read.</param>
        /// <returns> The value set for the parameter.</returns>
        /// <exception cref="NemesisException">it throws nem exception if the simulated device is unknown.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetParameterValue(string parameterName, string simulatorDeviceName)
        {
            string value =null;
            try
            {
                ProtocolSimDevice simDevice = simDevices[simulatorDeviceName] as ProtocolSimDevice;
                // Resolves the name the same way as the string overload of SetParameterValue, then
                // reads the value as text.
                UInt32 parameterId = ((DataManager)simDevice.DataManager).GetParameterId(parameterName);
                value = ((DataManager)simDevice.DataManager).GetStringParameterValue(parameterId);
            }
            catch (KeyNotFoundException)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The managed path uninitializes ApplicationManager; SuppressFinalize keeps the
            // runtime from finalizing this object later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartGTIS4DeviceSimulation(string bootDeviceName, string applicationDeviceName, SimulatorRunLocation mode)
        {
            // pairedCount records how many runLocation entries have been added, so the finally
            // block undoes exactly those if starting fails. For example, an unknown application
            // name throws after the boot entry is added, pairedCount is 1 and only that entry is
            // removed.
            int pairedCount = 0;
            bool started = false;
            try
            {

                // Each device maps to itself as First and to its partner as Second. If the boot
                // device is already paired, Add throws ArgumentException, which the bare catch
                // reports as a NemesisException while pairedCount is still 0, so the existing
                // pairing is left alone.
                this.runLocation.Add((simDevices[bootDeviceName] as ProtocolSimDevice).SimID, new StringPair(bootDeviceName, applicationDeviceName));
                pairedCount = 1;
                this.runLocation.Add((simDevices[applicationDeviceName] as ProtocolSimDevice).SimID, new StringPair(applicationDeviceName, bootDeviceName));
                pairedCount = 2;
                (simDevices[bootDeviceName] as ProtocolSimDevice).DeviceSwitch += new DeviceSwitchEventHandler(SwitchRunLocation);
                (simDevices[applicationDeviceName] as ProtocolSimDevice).DeviceSwitch += new DeviceSwitchEventHandler(SwitchRunLocation);
                // Only the device matching the mode is selected and started; the other stays idle
                // until a DeviceSwitch event.
                if (mode == SimulatorRunLocation.BootROM)
                {
                    DeviceManager.Instance.CurrentSelectedDevice = simDevices[bootDeviceName];
                    // For GTIS4 devices this overload skips configuration validation and only
                    // checks IsRunning.
                    StartSimulation(bootDeviceName);
                    currentRunLocation = mode;
                }
                else if (mode == SimulatorRunLocation.Flash)
                {
                    DeviceManager.Instance.CurrentSelectedDevice = simDevices[applicationDeviceName];
                    StartSimulation(applicationDeviceName);
                    currentRunLocation = mode;
                }
                else
                {
                    // Reached after both handlers are subscribed, so with pairedCount at 2 the
                    // finally block removes the handlers and both entries.
                    throw CreateException("Invalid Simulator Location", NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER);
                }
                // Set only once a device has started; any earlier throw leaves it false so the
                // pairing is rolled back.
                started = true;
            }
            catch (KeyNotFoundException)
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_DEVICE_CFIG_INVALID_CBF, NemesisExceptionCode_t.UNKNOWN_DEVICE_ERR, NemesisErrorType_t.OUT_OF_RANGE_ERROR);
            }
            catch (NemesisException ex)
            {
                // Rebuilt with the original code, type, file and line, so start failures keep
                // their details.
                throw new NemesisException(ex.Message, ex.getExceptionCode(), ex.getErrorType(), ex.getFileName(), ex.getLineNumber());
            }
            catch
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_INITIALIZE_NOT_RUN, NemesisExceptionCode_t.INITIALIZATION_ERROR, NemesisErrorType_t.COMMUNICATION_ERROR);
            }
            finally
            {
                // The finally block runs after the catch blocks have rethrown, so the caller still
                // gets the exception and the pairing is already undone.
                if (!started)
                {
                    UndoDevicePairing(bootDeviceName, applicationDeviceName, pairedCount);
                }
            }

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopGTIS4DeviceSimulation(string bootDeviceName, string applicationDeviceName)
        {
            try
            {
                // Both entries must point at each other, so stopping with the names in the wrong
                // order or with an unpaired device fails. A missing SimID or name raises
                // KeyNotFoundException, which this method does not catch.
                if ((runLocation[(simDevices[bootDeviceName] as ProtocolSimDevice).SimID].Second == applicationDeviceName) &&
                    (runLocation[(simDevices[applicationDeviceName] as ProtocolSimDevice).SimID].Second == bootDeviceName))
                {
                    (simDevices[bootDeviceName] as ProtocolSimDevice).DeviceSwitch -= new DeviceSwitchEventHandler(SwitchRunLocation);
                    // For each device the handler is removed and its entry dropped before it is
                    // stopped, so a stop cannot trigger a switch back; both devices are stopped
                    // whether or not they are running.
                    runLocation.Remove((simDevices[bootDeviceName] as ProtocolSimDevice).SimID);
                    StopSimulation(bootDeviceName);
                    (simDevices[applicationDeviceName] as ProtocolSimDevice).DeviceSwitch -= new DeviceSwitchEventHandler(SwitchRunLocation);
                    runLocation.Remove((simDevices[applicationDeviceName] as ProtocolSimDevice).SimID);
                    StopSimulation(applicationDeviceName);
                }
                else
                {
                    throw CreateException("Device Sim Name is not associated with the given simulated Device Name", NemesisExceptionCode_t.SIM_DEVICE_ERR, NemesisErrorType_t.DEVICE_ERROR);

                }
            }
            catch (NemesisException ex)
            {
                // Rebuilt through CreateException, so the original code, type, file and line are
                // replaced by SIM_DEVICE_ERR and this method's location.
                throw CreateException(ex.Message, NemesisExceptionCode_t.SIM_DEVICE_ERR, NemesisErrorType_t.DEVICE_ERROR);
            }
        }

        #region Private member function
        //Private member function
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UndoDevicePairing(string bootDeviceName, string applicationDeviceName, int pairedCount)
        {
            // Mirrors StartGTIS4DeviceSimulation, which subscribes the handlers only after both
            // entries exist: a count of 2 means both handlers and both entries to undo, 1 means
            // only the boot entry. Only names whose entries were added are looked up, so an
            // unknown name cannot throw here.
            if (pairedCount > 1)
            {
                (simDevices[bootDeviceName] as ProtocolSimDevice).DeviceSwitch -= new DeviceSwitchEventHandler(SwitchRunLocation);
                (simDevices[applicationDeviceName] as ProtocolSimDevice).DeviceSwitch -= new DeviceSwitchEventHandler(SwitchRunLocation);
                runLocation.Remove((simDevices[applicationDeviceName] as ProtocolSimDevice).SimID);
            }
            if (pairedCount > 0)
            {
                runLocation.Remove((simDevices[bootDeviceName] as ProtocolSimDevice).SimID);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SwitchRunLocation(int simDeviceId)
        {
            try
            {
                // Given the SimID of the device that raised DeviceSwitch, the partner is started
                // first and the raiser stopped second; if the start fails, the raiser keeps
                // running because the stop is never reached, and the exception goes back to the
                // code that raised the event.
                this.StartSimulation(runLocation[simDeviceId].Second);
                this.StopSimulation(runLocation[simDeviceId].First);
            }
            catch (NemesisException e)
            {
                throw new NemesisException(e.Message, e.getExceptionCode(), e.getErrorType(), e.getFileName(), e.getLineNumber());
            }
            catch
            {
                throw CreateException(NemesisCoreErrors.NEMESIS_SWITCH_RUNLOCATION_FAILED, NemesisExceptionCode_t.RUN_MODE_SWITCH_FAIL, NemesisErrorType_t.INVALID_PARAMETER);
            }
        }

        /// <summary>
        /// A function to Initialize all the underlying libraries
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            // Trace lines come from the string table; the closing trace is written only if
            // initialization succeeds.
            Trace.WriteLine(LookupString(3318));
            try
            {
                // The integrity check gates all setup; when it fails nothing is created and a
                // certificate error is thrown.
                if (VerifyCodeIntegrity())
                {
                    eventFactory = new EventFactory();
                    taskDispatcher = new TaskBuilders.TaskDispatcher();
                    ApplicationManager.Instance.Initialize();
                    string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // A third certified file must exist beside the assembly; ApplicationManager
                    // has already been initialized by the time this check runs.
                    if (false == NemesisLicense.Instance.isCertified(assemblyPath + LookupString(3386)))
                    { throw new NemesisException("Simulator functionality is not supported by the current NEMESIS license", NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.FUNCTIONAL_ERROR); }
                    Trace.WriteLine(LookupString(3436));
                    // The encryption helper and datalink configuration are set only after every
                    // check passes, so load, save and GetDatalinkConfiguration depend on a fully
                    // successful Initialize.
                    configEncryption = new ConfigEncryption();
                    _dlc = ApplicationManager.Instance.DatalinkConfiguration as DatalinkConfiguration;
                }
                else
                {
                    throw CreateException(NemesisCoreErrors.NEMESIS_CRIPTOGRAPHIC_ERROR, NemesisExceptionCode_t.CERTIFICATE_ERROR, NemesisErrorType_t.LICENSE_ERROR);
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // CryptographicException, for example from reading a certificate in
                // VerifyCodeIntegrity, is a SystemException, so this catch has to stay above that
                // one to keep the NOT_CERTIFIED code.
                throw CreateException(NemesisCoreErrors.NEMESIS_CRIPTOGRAPHIC_ERROR, NemesisExceptionCode_t.NOT_CERTIFIED, NemesisErrorType_t.SECURITY_ERROR);
            }
            catch (NemesisException ex)
            {
                // NemesisExceptions thrown inside the try, including the certificate and licence
                // failures above, are recoded to INITIALIZATION_ERROR while keeping their message,
                // file and line.
                throw new NemesisException(ex.Message, NemesisExceptionCode_t.INITIALIZATION_ERROR, NemesisErrorType_t.COMMUNICATION_ERROR, ex.getFileName(), ex.getLineNumber());
            }
            catch (SystemException ex)
            {
                throw CreateException(ex.Message, NemesisExceptionCode_t.INITIALIZATION_ERROR, NemesisErrorType_t.COMMUNICATION_ERROR);
            }
            Trace.WriteLine(LookupString(3696));
        }

        /// <summary>
        /// check the code integrity of the exe file is it is signed with certificate file given
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private bool VerifyCodeIntegrity()
        {
            // An interactive licence skips the signature check and returns true straight away.
            bool ret = false;
            string curdir = null;

            if (NemesisLicense.Instance.SupportedInteractive)
            {
                ret = true;
            }
            else
            {
                // The certificate is read from the main module file of the running process, the
                // executable rather than this assembly; a file without one makes the
                // X509Certificate2 constructor throw CryptographicException.
                curdir = Process.GetCurrentProcess().MainModule.FileName;
                X509Certificate2 x509Cert = null;
                x509Cert = new X509Certificate2(curdir);
                SignatureVerifier sv = new SignatureVerifier();
                // SignatureVerifier decides the result from the certificate together with the file
                // path.
                ret = sv.validateCert(x509Cert, curdir);
            }
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Stream DecryptConfigFile(System.IO.FileStream inputFile)
        {
            // The returned stream is handed to a StreamReader, which closes it when the reader is
            // disposed.
            return configEncryption.DecryptFile(inputFile);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateCBFFile(string cbfFilePath)
        {
            // Only existence on disk is checked; each path is recorded once, however many times it
            // is validated.
            if (File.Exists(cbfFilePath))
            {
                if (!cbfLs.Contains(cbfFilePath))
                    cbfLs.Add(cbfFilePath);
            }
            else
            {
                // The missing path is formatted into the message so the caller can see which file
                // was absent.
                throw CreateException(string.Format(CultureInfo.CurrentCulture, NemesisCoreErrors.NEMESIS_FILE_NOT_FOUND_WITH_FILEPATH_ARG_ERR, cbfFilePath),
                    NemesisExceptionCode_t.FILE_NOT_FOUND, NemesisErrorType_t.FILE_ERROR);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ValidateDeviceConfiguration(DeviceConfigParameters deviceConfig)
        {
            // Returns a device id: 0 for GTIS4 under an interactive licence, otherwise the id from
            // GetDeviceId for the vendor and DLA name. Under a non-interactive licence a GTIS4
            // config passes the cbf check but keeps -1, which callers treat as invalid. A null
            // deviceConfig ends in a NullReferenceException.
            int deviceId = -1;

            if (NemesisLicense.Instance.SupportedInteractive)
            {
                // The cbf file check runs first and throws on a missing file before the device
                // type is considered.
                this.ValidateCBFFile(deviceConfig.CbfFilePath);
                if (DeviceTypes.GTIS4 == deviceConfig.DeviceType)
                {
                    deviceId = 0;
                }
                else if ((null != deviceConfig.DlaDeviceName) && (null != deviceConfig.DlaVendor))
                {
                    // Each call creates a DatalinkConfiguration through CreateInstance to resolve
                    // the id, rather than using _dlc.
                    deviceId = ((DatalinkConfiguration)DatalinkConfiguration.CreateInstance()).GetDeviceId(deviceConfig.DlaVendor, deviceConfig.DlaDeviceName);
                }
                else
                {
                    throw CreateException(DeviceErrors.NEMESIS_INVALID_DEVICE_PARAMETERS,
                        NemesisExceptionCode_t.INVALID_DEVICE_PARAMETERS, NemesisErrorType_t.CONFIGURATION_ERROR);
                }
            }
            else if (DeviceTypes.GTIS4 == deviceConfig.DeviceType)
            {
                this.ValidateCBFFile(deviceConfig.CbfFilePath);
            }
            else
            {
                // Under a non-interactive licence only four device types, compared by enum name
                // against string table entries, are allowed; any other type throws a licence
                // error.
                string deviceType = deviceConfig.DeviceType.ToString();
                if ((LookupString(3842) == deviceType) || (LookupString(3854) == deviceType) ||
                    (LookupString(3864) == deviceType) || (LookupString(3884) == deviceType))
                {
                    this.ValidateCBFFile(deviceConfig.CbfFilePath);
                    if ((null != deviceConfig.DlaDeviceName) && (null != deviceConfig.DlaVendor))
                    {
                        deviceId = ((DatalinkConfiguration)DatalinkConfiguration.CreateInstance()).GetDeviceId(deviceConfig.DlaVendor, deviceConfig.DlaDeviceName);
                    }
                    else
                    {
                        throw CreateException(DeviceErrors.NEMESIS_INVALID_DEVICE_PARAMETERS,
                            NemesisExceptionCode_t.INVALID_DEVICE_PARAMETERS, NemesisErrorType_t.CONFIGURATION_ERROR);
                    }
                }
                else
                {
                    // A device type outside the allowed four is rejected with a licence error
                    // whose message comes from the string table.
                    throw CreateException(LookupString(4040), NemesisExceptionCode_t.LICENSE_ERROR, NemesisErrorType_t.LICENSE_ERROR);
                }
            }
            return deviceId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<NemesisCore.Task> GetEventReponses(List<BaseTaskParameters> taskParamsList, List<NemesisCore.Task> taskList, string simDeviceName)
        {
            try
            {
                // With an existing list, taskCount walks it in step with the parameters, so the
                // nth parameter modifies the nth existing task.
                int taskCount = 0;
                List<NemesisCore.Task> eventRs = new List<NemesisCore.Task>();
                NemesisCore.Task currentResponse = null;
                // The device's SimID is given to every dispatched task; an unknown name throws
                // KeyNotFoundException, which the SystemException catch reports.
                int id = (simDevices[simDeviceName] as ProtocolSimDevice).SimID;
                foreach (BaseTaskParameters taskParms in taskParamsList)
                {
                    if (taskList == null)
                    {
                        currentResponse = taskDispatcher.DispatchTask(null, taskParms, id, ManipulationType.Create);
                    }
                    else
                    {
                        currentResponse = taskDispatcher.DispatchTask(taskList.ElementAt(taskCount), taskParms, id, ManipulationType.Modify);
                        taskCount++;
                    }
                    // The returned list holds what DispatchTask returned, one entry per parameter
                    // in order; an empty parameter list gives an empty list.
                    eventRs.Add(currentResponse);
                }
                return eventRs;
            }
            catch (NemesisException e)
            {
                throw new NemesisException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER, e.getFileName(), e.getLineNumber());
            }
            catch (SystemException e)
            {
                throw CreateException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NemesisAppFacade_DataReceived(int simDeviceId, ReceivedDataEventArgs receivedData)
        {
            try
            {
                // The SimID is mapped back to a registered name by scanning simDevices; data from
                // devices that are not registered is dropped silently.
                var keyValue = simDevices.Where(device => simDeviceId ==  (device.Value as ProtocolSimDevice).SimID).Select(device => device.Key);
                if(keyValue.Count() > 0)
                {
                    // With no subscribers the data is discarded; when a device is registered under
                    // one name only, the first match is that name.
                    if(this.SimulatorDataReceived != null)
                    {
                        this.SimulatorDataReceived(keyValue.ElementAt(0).ToString(), receivedData);
                    }
                }
            }
            catch (NemesisException e)
            {
                // Exceptions from subscribers or the lookup are rethrown to the device that raised
                // DataReceived, keeping the message and original location.
                throw new NemesisException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER, e.getFileName(), e.getLineNumber());
            }
            catch (SystemException e)
            {
                throw CreateException(e.Message, NemesisExceptionCode_t.ETHERNET_ARG_ERR, NemesisErrorType_t.INVALID_PARAMETER);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private NemesisException CreateException(object message, NemesisExceptionCode_t exceptionCode, NemesisErrorType_t errorType, [CallerFilePath] string sourceFilePath = null, [CallerMemberName] string memberName = null, [CallerLineNumber] uint sourceLineNumber = 0)
        {
            // The caller attributes fill in the file, member and line of each call site, so every
            // exception points at the line in this file that created it; the file field reads as
            // path, "Line:" and member name, with the line number passed separately. The message
            // is cast to string, which accepts both error constants and plain text.
            return new NemesisException((string)message, exceptionCode, errorType, string.Concat(sourceFilePath, "Line:", memberName), sourceLineNumber);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private string LookupString(int index)
        {
            // Returns the string stored at the given index in StringTable; it supplies licence
            // file names, trace text and several error messages here.
            return StringTable.StringLookup.sEYHTjRU8b(index);
        }

        #endregion
    }
}
