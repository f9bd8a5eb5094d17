using Nemesis;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Nemesis
{
    /// <summary>
    /// Base class for a device simulator.
    /// </summary>
    /// <remarks>
    /// Specific simulated device types should subclass to implement the specific behaviour.
    /// </remarks>
    public abstract class SimDevice : INotifyPropertyChanged, NemesisCore.IConfiguration
    {
        private string configFileName;

        private string sortInfo;

        private DeviceConfig deviceConfig;

        private bool isRunning;

        /// <summary>
        /// The response manager. 
        /// </summary>
        /// <remarks>
        /// The sim device implementation takes care of setting the correct device name and device number as defined in the generator gui
        /// </remarks>
        public abstract NemesisCore.ResponseManager NemesisCoreResponseManager
        {
            get;
        }

        /// <summary>
        /// The response manager.
        /// </summary>
        /// <remarks>
        /// <note>
        /// **Warning: This property is deprecated and for legacy purposes only!**
        /// </note>
        /// The concrete implementation of <see cref="ResponseManager"/> will no longer access the
        /// default library of <see cref="NemesisCore.ArgumentFormatFactory"/>, instead it will use
        /// the library of the <see cref="NemesisCoreResponseManager"/> that will be assigned at a
        /// later point in time and underlies Nemesis GUI configuration data. 
        /// <para />
        /// Therefore <see cref="ResponseManager"/> will only be available after the assignment of the
        /// correct <see cref="NemesisCoreResponseManager"/> takes place at a later point in time.
        /// <para />
        /// Consequently, as <see cref="ResponseManager"/> is virtual a call to <see cref="ResponseManager"/>
        /// that takes place in a constructor of subclasses of <see cref="SimDevice"/> will yield null!
        /// Direct access to the <see cref="NemesisCoreResponseManager"/> property needs to be instead used in subclasses!
        /// </remarks>
        public abstract ResponseManager ResponseManager
        {
            get;
        }

        /// <summary>
        /// The generic manager for handling broadcast messages.
        /// </summary>
        /// <remarks>
        /// Intended for use by subclasses of <see cref="SimDevice"/>.
        /// </remarks>
        public abstract BroadcastManager BroadcastManager
        {
            get;
        }

        /// <summary>
        /// Implementations should retun the type describing the type of simulation being performed.
        /// </summary>
        /// <remarks>
        /// This is used when doing configuration tasks.
        /// </remarks>
        public abstract SimulationTypes SimType
        {
            get;
        }

        /// <summary>
        /// Implementors should save their specific configuration data to <paramref name="textWriter"/>.
        /// </summary>
        /// <param name="textWriter">The stream to write the configuration data to.</param>
        /// <remarks>
        /// This method should only serialize data that is specific to the subclass - do not serialize <see cref="DeviceConfig"/>!
        /// </remarks>
        protected abstract void SaveSimulatorConfig(TextWriter textWriter);

        /// <summary>
        /// Implementors should load their specific configuration data from <paramref name="textReader"/>.
        /// </summary>
        /// <param name="textReader">The stream to read the configuration data from.</param>
        /// <remarks>
        /// This method should only deserialize data that is specific to the subclass - do not deserialize <see cref="DeviceConfig"/>!
        /// </remarks>
        protected abstract void LoadSimulatorConfig(TextReader textReader);

        /// <summary>
        /// Implementors should start provide an implementation that starts whatever is required to start the simulation.
        /// </summary>
        /// <returns>Whether the simulation has been successfully started.</returns>
        /// <remarks>
        /// Subclasses should not directly call this method. It is called by <see cref="StartSimulation()"/>.
        /// </remarks>
        protected abstract bool StartDeviceSimulation();

        /// <summary>
        /// Implementors may override this class to do additional work when generating sim info.
        /// </summary>
        protected abstract void CreateSimulatorInfo();

        /// <summary>
        /// Implementors may override this class to do additional work when deleting sim info. 
        /// </summary>
        protected abstract void DeleteSimulatorInfo();

        /// <summary>
        /// Implementors should stop whatever is required to stop the simulation.
        /// </summary>
        /// <remarks>
        /// Subclasses should not directly call this method. It is called by <see cref="StopSimulation()"/>.
        /// </remarks>
        protected abstract void StopDeviceSimulation();

        /// <summary>
        /// Properties that are accessible in SimDevice and Subclass.
        /// </summary>
        private enum Properties
        {
            IsRunning
        }

        /// <summary>
        /// Implementation of the <see cref="INotifyPropertyChanged"/> interface.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to save specific simulator and device configuration to a stream.
        /// </summary>
        /// <param name="streamWriter">The stream to write data to.</param>
        /// <remarks>
        /// You should not need to override this in a subclass, override <see cref="SaveSimulatorConfig(TextWriter)"/> instead.
        /// </remarks>
        public void SaveConfiguration(TextWriter streamWriter)
        {
            // The shared device settings are written before the subclass data, and
            // LoadConfiguration reads them back in the same order. Changing either order alone
            // makes the reader consume the wrong section.
            DeviceConfig.SaveConfiguration(streamWriter);
            SaveSimulatorConfig(streamWriter);
        }

        /// <summary>
        /// Method to load specific simulator and device configuration from a stream.
        /// </summary>
        /// <param name="streamReader">The stream to read data from.</param>
        /// <remarks>
        /// You should not need to override this in a subclass, override <see cref="LoadSimulatorConfig(TextReader)"/> instead.
        /// </remarks>
        public void LoadConfiguration(TextReader streamReader)
        {
            // Reads in the order SaveConfiguration wrote: shared device settings first, then
            // subclass data from the same reader position.
            DeviceConfig.LoadConfiguration(streamReader);
            LoadSimulatorConfig(streamReader);
        }

        /// <summary>
        /// Device/Controller Configuration that is globale for all Sim Devices.
        /// </summary>
        public DeviceConfig DeviceConfig
        {
            get
            {
                // Created lazily on first access, so this property never returns null and saving
                // or loading works even if nothing assigned a config earlier.
                if (deviceConfig == null)
                {
                    deviceConfig = new DeviceConfig();
                }

                return deviceConfig;
            }
        }

        /// <summary>
        /// Called to start the simulation.
        /// </summary>
        public void StartSimulation()
        {
            // The running state follows the subclass result, so a failed start leaves IsRunning
            // false and raises no change event if it was already false.
            IsRunning = StartDeviceSimulation();
        }


        /// <summary>
        /// Called to CreateSimInfo.
        /// </summary>
        public void CreateSimInfo()
        {
            this.CreateSimulatorInfo();
        }

        /// <summary>
        /// Called to Delete Sim Info.
        /// </summary>
        public void DeleteSimInfo()
        {
            this.DeleteSimulatorInfo();
        }

        /// <summary>
        /// Called to stop the simulation.
        /// </summary>
        public void StopSimulation()
        {
            // The subclass stops first; IsRunning turns false only once StopDeviceSimulation
            // returns. If it throws, IsRunning stays true.
            this.StopDeviceSimulation();

            // Set unconditionally, so calling stop on a device that never started is harmless and
            // raises no event.
            IsRunning = false;
        }

        /// <summary>
        /// Flag to indicate whether an instance of the simulation is in progress or not.
        /// </summary>
        public bool IsRunning
        {
            get { return isRunning; }
            private set
            {
                // Assigning the same value raises no event, so repeated start or stop calls do not
                // notify listeners again.
                if (isRunning == value)
                {
                    return;
                }

                isRunning = value;

                // The enum name gives the property name string, so it must stay spelled exactly
                // like the IsRunning property or bindings will not update.
                NotifyPropertyChanged(Properties.IsRunning.ToString());
            }
        }

        /// <summary>
        /// Device File names to support the device configuration migration.
        /// </summary>
        public string ConfigFileName { get => configFileName; set => configFileName = value; }

        /// <summary>
        /// Sorting information of Device Config.
        /// </summary>
        public string SortInfo { get => sortInfo; set => sortInfo = value; }

        /// <summary>
        /// Method to raise <see cref="PropertyChanged"/> events.
        /// </summary>
        /// <param name="prop">Name of property from which to raise the event.</param>
        protected void NotifyPropertyChanged(string prop)
        {
            // Guards against raising the event when no handler is attached, which would otherwise
            // throw a NullReferenceException.
            if (PropertyChanged != null)
            {
				// The sender is always this device, so listeners can tell which simulator changed.
				PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
		}
    }
}
