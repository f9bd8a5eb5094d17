using System.Collections.ObjectModel;
using System.Diagnostics;
using System;
using System.Linq;
using NemesisCore;
using System.Globalization;
using System.ComponentModel;
using System.IO;

namespace Nemesis
{
    /**
     * @ingroup DeviceManagerSearchTool
     * @brief A Device Manager class
     * 
     * This class store the simulated devices.
     * 
     * It also provide interface to serialize/deserialize the device information.
     * 
     */
    public class DeviceManager : INotifyPropertyChanged, IConfiguration
    {
		private enum Properties
        {
            CurrentSelectedDevice,
        };
        /**
         * @brief Callback to handle property changes.
         * 
         * This function will notify GUI the value of properties have changed.
         * 
         * @param[in] e - the name of property to be changed.
         * 
         * @return void
		 * 
         */
        void OnPropertyChanged(Properties e)
        {
            if(PropertyChanged != null)
            {
				PropertyChanged(this, new PropertyChangedEventArgs(e.ToString()));
			}
        }
        private static ObservableCollection<SimDevice> m_deviceList;
        private static DeviceManager m_DevMgr;
        private static SimDevice m_selectedDevice;
        private int m_devCount;
        private int m_totalDevCount;

        public event PropertyChangedEventHandler PropertyChanged;

        /**
         * @brief Implement the DeviceManager property interface to save configuration.
         * 
         * This function will save the currently selected simulated device and the
         * simulated device will save itself.
         * 
         * Pseudo code:
         * BEGIN
         * 	if stream Writer = Null
         * 	    return
         *  write file marker 1
         *  write device count: 1, or 0 with no selected device, which then ends the file
         *  write SimDevice->SimType
         *  Save m_DevMgr.CurrentSelectedDevice in SimDevice:->SaveConfiguration(streamWriter).
         *  if SimDevice->SimID is -1 or SimDevice->ResponseManager->EventList.Count is 0 then
         *      writer.WriteLine(false);
         *  else
         *      writer.WriteLine(true);
         *      write SimDevice->ResponseManager->EventList
         *  if DeviceConfig.J1939Nname = 0 then
         *      write string.Empty
         *  else
         *      write Convert.ToString(SimDevice->DeviceConfig.J1939Name, CultureInfo.CurrentCulture)
         * END
         *  
         * @param[in] streamWriter - setting file writer.
         *
         * @return void
         * 
         */
        public void SaveConfiguration(TextWriter streamWriter)
        {
            if(streamWriter == null)
            {
                return;
            }
            streamWriter.WriteLine(1);
            // The first line is the file marker that LoadConfiguration requires to be exactly 1.
            // The second is the device count, 1 when a device is selected, because only the selected device is
            // saved even when DeviceList holds more. With no selected device the count is 0.
            SimDevice e = Instance.CurrentSelectedDevice;
            streamWriter.WriteLine(e == null ? 0 : 1);
            if (e == null)
            {
                return;
            }
            streamWriter.WriteLine((int)e.SimType);
            e.SaveConfiguration(streamWriter);
            // The cast assumes the selected device is a ProtocolSimDevice; any other SimDevice
            // throws InvalidCastException here. A device with SimID -1 writes false even when it
            // has events, so its events are not saved.
            if(-1 == ((ProtocolSimDevice)e).SimID || e.NemesisCoreResponseManager.EventList.Count == 0)
            {
                streamWriter.WriteLine(false);
            }
            else
            {
                streamWriter.WriteLine(true);
                e.NemesisCoreResponseManager.SaveConfiguration(streamWriter);
            }
            // Zero is written as an empty line, and the load treats an empty line as zero again.
            // The value is written with CurrentCulture but parsed with InvariantCulture. For a
            // whole number this makes no difference unless the culture changes the digits or the
            // minus sign.
            streamWriter.WriteLine(e.DeviceConfig.J1939Name == 0 ? string.Empty : Convert.ToString(e.DeviceConfig.J1939Name, CultureInfo.CurrentCulture));
        }
        /**
         * @brief Implement the DeviceManager property interface to load configuration.
         * 
         * This function will load the all simulated device data in Device Manager and every
         * simulated device will load itself.
         * 
         * Pseudo code:
         * BEGIN
         * 	if stream Reader = Null
         * 	    return
         * 	if load streamReader != 1
         * 	    throw NemesisException
         * 	load SimDevice count and assign to deviceSummary
         * 	for device = 0 to deviceSummary
         * 		load SimType
         * 		if SimType = SimulationTypes.Trace or any other non protocol type
         * 		    throw NemesisException
         * 		create loadDevice -> SimDevice
         * 		LoadDevice->LoadConfiguration(streamReader)
         * 		add LoadDevice to DeviceList and select it
         * 		LoadDevice->CreateSimInfo()
         * 		if load streamReader = true
         * 		    LoadDevice->NemesisCoreResponseManager->LoadConfiguration(streamReader)
         * 		    LoadDevice->ResponseManager->ProtocolType = DeviceType
         * 		    LoadDevice->ResponseManager->LoadConfiguration(NemesisCoreResponseManager)
         * 		    LoadDevice->BroadcastManager->LoadConfiguration(NemesisCoreResponseManager)
         * 		ReadValue
         * 		if(isNullOrEmpty(ReadValue))
         * 		    LoadDevice->DeviceConfig.J1939Name = 0;
         * 		else
         * 		    LoadDevice->DeviceConfig.J1939Name = Convert.ToInt64(ReadValue, CultureInfo.InvariantCulture);
         * 		if DeviceType needs DLA and (DlaVendor is Null or DlaDeviceName is Null)
         * 		    throw NemesisException
         * END
         * 
         * @param[in] streamReader - setting file reader.
         *  
         * @return void
         * 
         */
        public void LoadConfiguration(TextReader streamReader)
        {
            if(streamReader == null)
            {
                return;
            }
			int deviceSummary = 0;
			int devInstance = 0;
            SimDevice LoadDevice = null;
            SimulationTypes simulationType;
            string ReadValue;
            StackFrame frame;
            try
            {
                // Any first line other than 1 is refused before any device is read. A missing line
                // gives ReadLine null, and int.Parse then throws ArgumentNullException, which the
                // SystemException handler below reports as LoadFailed.
                if (int.Parse(streamReader.ReadLine(), CultureInfo.InvariantCulture) != 1)
                {
                    frame = new StackFrame(1, true);
                    throw new NemesisException(ResourceStrings.GetString(244),
                                               NemesisExceptionCode_t.LoadFailedFileVersion,
                                               NemesisErrorType_t.ParseResponseError,
                                               ResourceStrings.GetString(54) + frame.GetMethod(),
                                               (uint)frame.GetFileLineNumber());
                }
                deviceSummary = int.Parse(streamReader.ReadLine(), CultureInfo.InvariantCulture);
                // A count of zero or a negative count reads no devices and returns normally,
                // leaving the list and the selection unchanged.
                for (devInstance = 0; devInstance < deviceSummary; ++devInstance)
                {
                    LoadDevice = null;
                    simulationType = (SimulationTypes)int.Parse(streamReader.ReadLine(), CultureInfo.InvariantCulture);
                    // Only protocol devices can be loaded. A trace device gets its own message and
                    // code, so the user can tell it apart from an unknown type.
                    if (simulationType != SimulationTypes.Protocol)
                    {
                        frame = new StackFrame(1, true);
                        if (simulationType == SimulationTypes.Trace)
                        {
                            throw new NemesisException(ResourceStrings.GetString(0),
                                                       NemesisExceptionCode_t.LoadFailedTraceDevice,
                                                       NemesisErrorType_t.ParseDeviceError,
                                                       ResourceStrings.GetString(54) + frame.GetMethod(),
                                                       (uint)frame.GetFileLineNumber());
                        }
                        throw new NemesisException(ResourceStrings.GetString(108),
                                                   NemesisExceptionCode_t.LoadFailedSimulationType,
                                                   NemesisErrorType_t.ParseDeviceError,
                                                   ResourceStrings.GetString(54) + frame.GetMethod(),
                                                   (uint)frame.GetFileLineNumber());
                    }
                    LoadDevice = new ProtocolSimDevice();
                    // The device reads its own lines first. That fixes the order of the fields
                    // that follow: the events flag, then the events, then the name line.
                    LoadDevice.LoadConfiguration(streamReader);
                    // This check is always true right after the constructor, so the device is
                    // always added and selected.
                    SimDevice previousDevice = CurrentSelectedDevice;
                    if (LoadDevice != null)
                    {
                        DeviceList.Add(LoadDevice);
                        // Each loaded device becomes the selection in turn, and every change
                        // raises PropertyChanged. With several devices the last one loaded stays
                        // selected.
                        CurrentSelectedDevice = LoadDevice;
                    }
                    LoadDevice.CreateSimInfo();
                    ReadValue = streamReader.ReadLine();
                    // An empty or missing flag line is read as false, so no events are loaded.
                    // Text that is not "True" or "False" throws FormatException, which is reported
                    // as LoadFailed.
                    if (!string.IsNullOrEmpty(ReadValue) && Convert.ToBoolean(ReadValue, CultureInfo.InvariantCulture))
                    {
                        LoadDevice.NemesisCoreResponseManager.LoadConfiguration(streamReader);
                        // The protocol type is set before the response and broadcast managers are
                        // filled from the core manager, so they can use it while loading.
                        LoadDevice.ResponseManager.ProtocolType = LoadDevice.DeviceConfig.DeviceType;
                        LoadDevice.ResponseManager.LoadConfiguration(LoadDevice.NemesisCoreResponseManager);
                        LoadDevice.BroadcastManager.LoadConfiguration(LoadDevice.NemesisCoreResponseManager);
                    }
					ReadValue = streamReader.ReadLine();
                    if (string.IsNullOrEmpty(ReadValue))
                    {
                        LoadDevice.DeviceConfig.J1939Name = 0;
                    }
                    else
                    {
                        LoadDevice.DeviceConfig.J1939Name = Convert.ToInt64(ReadValue, CultureInfo.InvariantCulture);
                    }
                    // Every type except Generic needs both a DLA vendor and a DLA device name. By
                    // this point the device is already in DeviceList and selected, so it is
                    // removed and the previous selection restored before the throw.
                    if (LoadDevice.DeviceConfig.DeviceType != DeviceTypes.Generic &&
                        (LoadDevice.DeviceConfig.DlaVendor == null || LoadDevice.DeviceConfig.DlaDeviceName == null))
                    {
                        LoadDevice.DeleteSimInfo();
                        DeviceList.Remove(LoadDevice);
                        CurrentSelectedDevice = previousDevice;
                        frame = new StackFrame(1, true);
                        throw new NemesisException(ResourceStrings.GetString(158),
                                                   NemesisExceptionCode_t.LoadFailedDeviceName,
                                                   NemesisErrorType_t.ParseResponseError,
                                                   ResourceStrings.GetString(54) + frame.GetMethod(),
                                                   (uint)frame.GetFileLineNumber());
                    }
                }
            }
            catch (NemesisException e)
            {
                // The message, file and line of the inner failure are kept, but the code and type
                // are replaced with LoadFailed and FileProcessingError, so callers see one outer
                // code for every load failure.
                throw new NemesisException(e.Message, NemesisExceptionCode_t.LoadFailed, NemesisErrorType_t.FileProcessingError, e.getFileName(), e.getLineNumber());
            }
            catch (SystemException e)
            {
                // Frame 1 is the caller of LoadConfiguration. The reported method and line come
                // from that frame, not from where the error happened.
                frame = new StackFrame(1, true);
                throw new NemesisException(e.Message, NemesisExceptionCode_t.LoadFailed, NemesisErrorType_t.FileProcessingError, ResourceStrings.GetString(54) + frame.GetMethod(), (uint)frame.GetFileLineNumber());
            }
        }

        /**
         * @brief Device Manager constructor.
         * 
         * This function will initialize the Device Manager.
         * 
         * @param[in] None
         * @param[out] None
         * 
         * @return None
         * 
         */
        private DeviceManager()
        {
        }
        /**
         * @brief Create instance of Device Manager.
         * 
         * This Device Manager is singletion instance.
         * 
         * @param None
         * 
         * @return DeviceManager
         * 
         */
        public static DeviceManager Instance
        {
            get
            {
                // This lazy creation has no lock, so two threads that reach it at once can each
                // create an instance.
                if (null == m_DevMgr)
                {
                    m_DevMgr = new DeviceManager();
                }
                return m_DevMgr;
            }
        }

        /**
         * @brief collection interface
         * 
         * This function will return the collection which stored the simulated device.
         * If the variable is not initial, it will initialize it and then return it.
         * 
         * @param None
         * 
         * @return ObservableCollection< SimDevice >, Collection which stored the simulated devices.
         * 
         * 
         */

        public ObservableCollection<SimDevice> DeviceList
        {
            get
            {
                // m_totalDevCount goes up on every read of DeviceList, including the reads inside
                // AddDevices and LoadConfiguration, so it counts accesses, not devices.
                ++m_totalDevCount;
                if (null == m_deviceList)
                {
                    m_deviceList = new ObservableCollection<SimDevice>();
                }
                return m_deviceList;
            }
        }

        /**
         * @brief Simulated device interface
         * 
         * This function will return the m_selectedDevice.
         * 
         * @param None
         * 
         * @return SimDevice
         * 
         */

        public SimDevice CurrentSelectedDevice
        {
            get
            {
                return m_selectedDevice;
            }

            set
            {
                // Assigning the device that is already selected raises no notification. Assigning
                // null clears the selection and does notify.
                if (m_selectedDevice != value)
                {
                    m_selectedDevice = value;
                    OnPropertyChanged(Properties.CurrentSelectedDevice);
                }
            }
        }
        /**
         * @brief Get the simulated device count.
         * 
         * This function will return the simulated device count.
         * 
         * @param None
         * 
         * @return int, simulated device count
         * 
         */

        public int   DeviceCount
        {
            get
            {
                return m_devCount;
            }

            set
            {
                m_devCount = value;
            }
        }
        /**
         * @brief This function will add the simulatedDevice to Device Manager collection and update device count
         * 
         * Add simulatorDevice to Device Manager m_deviceList 
         * 
         * Pseudo Code:
         *   BEGIN
         *      if (null == simulatedDevice)
         *          then return;
         *      simulatedDevice->DeviceConfig->DeviceAddr = m_devCount;
         *      DeviceList.Add(simulatorDevice);
         *      m_devCount++;
         *      return;
         *   END
         *   
         * @param[in] simulatedDevice - redefine SimDevice in DeviceManager::DeviceList
         *   
         * @return void
         * 
         */
        public void AddDevices(SimDevice simulatorDevice)
        {
            if (null == simulatorDevice)
            {
                return;
            }

            // The address is the running count at the moment of adding. For example, a third
            // device added after two others gets address 2.
            simulatorDevice.DeviceConfig.DeviceAddr = m_devCount;
            DeviceList.Add(simulatorDevice);
            // Only AddDevices increases this count, and RemoveDevices never lowers it, so
            // addresses already handed out are not reused after a removal. Devices added by
            // LoadConfiguration do not change it.
            ++m_devCount;
            return;
        }
        /**
         * @brief This function will remove the simulated device from Device Manager collection and update device count
         * 
         * Get the index of simulated device then remove it from m_deviceList
         * 
         * Pseudo Code:
         *   BEGIN
         *      m_totalDevCount++;
         *      m_deviceList[index].DeleteSimInfo();
         *      m_deviceList.RemoveAt(index);
         *      return;
         *   END
         *   
         * @param[in] index - simulated device index in simulated device list - m_deviceList
         * @param[out] None
         *   
         * @return void
         * 
         */
        public void RemoveDevices(int index)
        {
            ++m_totalDevCount;
            // This reads m_deviceList directly, not through DeviceList, so it throws
            // NullReferenceException if nothing has created the list yet. An index outside the
            // list throws ArgumentOutOfRangeException. DeleteSimInfo runs before the removal,
            // while the device is still in the list.
            m_deviceList.ElementAt(index).DeleteSimInfo();
            m_deviceList.RemoveAt(index);
            return;
        }     
    }
}
