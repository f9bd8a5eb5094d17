using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;
using Torlalor.INSITE.AddIns.FAT.ConfigFileSerializers;
using Torlalor.INSITE.CNL.Common.Exceptions;

namespace Torlalor.INSITE.FAT
{
    /// <summary>
    /// Runs the test sequence the JSON configuration file holds for a product, stage by stage, on a
    /// worker thread; its events are raised on the thread of the invoker given (the page's). A stage's conditions
    /// must hold when it begins; its settings are written to the ECM and its log parameters
    /// monitored and logged; it advances once its advance conditions hold (within its time-out,
    /// in seconds); then the values of its parameters must lie within the limits of the product's
    /// pass/fail entry for the ECM's code that the parameter's value names ("T_Low": T_Low_L to
    /// T_Low_H, "T_High": T_High_L to T_High_H). At the end no fault the product lists may be
    /// active. What was written is written back when the sequence ends.
    /// </summary>
    public class JSONConfigFileExecuter : IJSONConfigFileExecuter
    {
        /// <summary>How often (ms) the advance conditions are read, and the log rate.</summary>
        private const int PollingRate = 250;

        private readonly IFATModel model;
        private readonly string configFilePath;
        private volatile bool isStopButtonClicked;
        private Thread worker;

        private readonly ISynchronizeInvoke invoker;

        public JSONConfigFileExecuter(IFATModel model, string configFilePath, ISynchronizeInvoke invoker)
        {
            this.model = model;
            this.configFilePath = configFilePath;
            this.invoker = invoker;
        }

        public event EventHandler<FATStatusUpdatedEventArgs> StatusUpdated;

        public event EventHandler<FATCommunicationLossEventArgs> ConnectionLoss;

        public event EventHandler<FATPercentageUpdatedEventArgs> PercentageUpdated;

        public event EventHandler<FATTestCompletedEventArgs> StopTest;

        public event EventHandler AbortTest;

        public event EventHandler ParsingFailed;

        public event EventHandler<FATTestCompletedEventArgs> TestCompleted;

        public bool IsStopButtonClicked
        {
            set { this.isStopButtonClicked = value; }
        }

        /// <summary>
        /// Reads the configuration and starts the product's sequence; a file that cannot be read
        /// raises ParsingFailed, one without the product or limits for the ECM's code reports so.
        /// </summary>
        public void ExecuteTestSequences(string ProductId, string esn)
        {
            ConfigurationData configuration;
            try
            {
                configuration = this.Read();
            }
            catch (ConfigurationException)
            {
                this.Raise(() => this.ParsingFailed?.Invoke(this, EventArgs.Empty));
                return;
            }

            Product product = (configuration.Products ?? new List<Product>()).FirstOrDefault(item => item.ID == ProductId);
            PassFail limits = product == null || product.PassFail == null ? null : product.PassFail.FirstOrDefault(item => item.ECM_Code == this.model.ECMCode);
            if (limits == null)
            {
                this.Fail(FATStatus.ProductNotConfigured);
                return;
            }

            Details version = (configuration.Header ?? new List<Details>()).FirstOrDefault(item => item.Field == "Version");
            this.model.ConfigFileVersion = version == null ? null : version.Value;
            this.model.SetProductId(ProductId);
            this.worker = new Thread(() => this.Run(product, limits)) { IsBackground = true, Name = "FAT " + esn };
            this.worker.Start();
        }

        /// <summary>
        /// Stops a running sequence and waits for it to end (its changes written back).
        /// </summary>
        public void Unload()
        {
            this.isStopButtonClicked = true;
            if (this.worker != null)
            {
                this.worker.Join(TimeSpan.FromSeconds(5));
                this.worker = null;
            }
        }

        private ConfigurationData Read()
        {
            try
            {
                using (FileStream file = File.OpenRead(this.configFilePath))
                {
                    return (ConfigurationData)new DataContractJsonSerializer(typeof(ConfigurationData)).ReadObject(file);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is SerializationException)
            {
                throw new ConfigurationException("The configuration file " + this.configFilePath + " cannot be read.", ex);
            }
        }

        /// <summary>
        /// Runs the sequence; an error the kernel raises on the way ends it as stopped (logged).
        /// </summary>
        private void Run(Product product, PassFail limits)
        {
            try
            {
                this.RunStages(product, limits);
            }
            catch (Exception ex)
            {
                Torlalor.INSITE.MessageLogger.Logger.Log(Torlalor.INSITE.MessageLogger.MessageType.Error, "FAT: " + ex);
                this.Raise(() => this.AbortTest?.Invoke(this, EventArgs.Empty));
            }
        }

        private void RunStages(Product product, PassFail limits)
        {
            this.model.SetPassFailCriteria(typeof(PassFail).GetProperties().ToDictionary(property => property.Name, property => Convert.ToString(property.GetValue(limits), CultureInfo.InvariantCulture)));
            this.model.SetDepositeBurnParameters(product.TestStage.ToDictionary(stage => stage.Title, stage => (stage.Settings ?? new List<Setting>()).ToDictionary(setting => setting.Name, setting => Convert.ToString(setting.Value, CultureInfo.InvariantCulture))));
            this.model.SetLogHeader();
            this.model.StartLogging();
            FATStatus? failure = null;
            bool aborted = false;
            try
            {
                foreach (TestStage stage in product.TestStage)
                {
                    failure = this.RunStage(stage, limits, out aborted);
                    if (failure != null || aborted)
                    {
                        break;
                    }

                    int percent = stage.PercentComplete;
                    this.Raise(() => this.PercentageUpdated?.Invoke(this, new FATPercentageUpdatedEventArgs(percent)));
                }

                if (failure == null && !aborted)
                {
                    failure = this.CheckFaults(product);
                }
            }
            finally
            {
                this.model.StopMonitoring();
                this.model.RemoveParametersFromMonitor();
                this.model.StopLogging();
                if (this.model.CheckConnection())
                {
                    this.model.RevertChanges();
                }
            }

            if (aborted)
            {
                this.Raise(() => this.AbortTest?.Invoke(this, EventArgs.Empty));
            }
            else if (failure != null)
            {
                this.Fail(failure.Value);
            }
            else
            {
                this.Raise(() => this.TestCompleted?.Invoke(this, new FATTestCompletedEventArgs(true)));
            }
        }

        /// <summary>
        /// Runs one stage; the status it failed with, else null (aborted: stopped by the user or by
        /// the loss of the ECM, which is reported).
        /// </summary>
        private FATStatus? RunStage(TestStage stage, PassFail limits, out bool aborted)
        {
            aborted = false;
            foreach (Condition condition in stage.Conditions ?? new List<Condition>())
            {
                bool holds;
                if (!this.Holds(condition, out holds))
                {
                    return FATStatus.ReadFailed;
                }

                if (!holds)
                {
                    return FATStatus.ConditionNotMet;
                }
            }

            foreach (Setting setting in stage.Settings ?? new List<Setting>())
            {
                if (!this.model.WriteParameter(this.model.GetParameterID(setting.Name), Convert.ToString(setting.Value, CultureInfo.InvariantCulture)))
                {
                    return FATStatus.WriteFailed;
                }
            }

            if (stage.LogParameters != null && stage.LogParameters.Count > 0)
            {
                this.model.AddParametersToMonitor(stage.LogParameters, PollingRate);
                this.model.StartMonitoring();
            }

            DateTime end = DateTime.Now.AddSeconds(stage.Timeout);
            List<Condition> advanceConditions = stage.AdvanceConditions ?? new List<Condition>();
            while (true)
            {
                if (this.isStopButtonClicked)
                {
                    aborted = true;
                    return null;
                }

                if (!this.model.CheckConnection())
                {
                    aborted = true;
                    this.Raise(() => this.ConnectionLoss?.Invoke(this, new FATCommunicationLossEventArgs(null)));
                    return null;
                }

                bool all = true;
                foreach (Condition condition in advanceConditions)
                {
                    bool holds;
                    all &= this.Holds(condition, out holds) && holds;
                }

                if (all)
                {
                    break;
                }

                if (DateTime.Now > end)
                {
                    return FATStatus.StageTimedOut;
                }

                Thread.Sleep(PollingRate);
            }

            foreach (Parameter parameter in stage.Parameters ?? new List<Parameter>())
            {
                double value;
                if (!this.TryRead(parameter.Name, out value))
                {
                    return FATStatus.ReadFailed;
                }

                if (!WithinLimits(limits, parameter.Value, value))
                {
                    return FATStatus.OutOfLimits;
                }
            }

            return null;
        }

        private FATStatus? CheckFaults(Product product)
        {
            bool isReadSuccessful;
            List<int> active = this.model.ReadActiveFaults(out isReadSuccessful);
            if (!isReadSuccessful)
            {
                return FATStatus.ReadFailed;
            }

            return active.Intersect(product.Faults ?? new List<int>()).Any() ? FATStatus.FaultActive : (FATStatus?)null;
        }

        /// <summary>
        /// True when the value lies within the limits the name gives ("T_Low" or "T_High").
        /// </summary>
        private static bool WithinLimits(PassFail limits, string limitName, double value)
        {
            switch (limitName)
            {
                case "T_Low":
                    return value >= limits.T_Low_L && value <= limits.T_Low_H;
                case "T_High":
                    return value >= limits.T_High_L && value <= limits.T_High_H;
                default:
                    return false;
            }
        }

        /// <summary>
        /// False when the parameter cannot be read; holds tells whether it reads the condition's value.
        /// </summary>
        private bool Holds(Condition condition, out bool holds)
        {
            double value;
            holds = false;
            if (!this.TryRead(condition.Name, out value))
            {
                return false;
            }

            holds = value == double.Parse(condition.Value, CultureInfo.InvariantCulture);
            return true;
        }

        private bool TryRead(string name, out double value)
        {
            bool isReadSuccessful;
            string text = this.model.ReadParameter(this.model.GetParameterID(name), out isReadSuccessful);
            value = 0;
            return isReadSuccessful && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Reports the failure, which stops the test, and ends it failed.
        /// </summary>
        private void Fail(FATStatus status)
        {
            this.Raise(() =>
            {
                this.StatusUpdated?.Invoke(this, new FATStatusUpdatedEventArgs(status));
                this.StopTest?.Invoke(this, new FATTestCompletedEventArgs(false));
            });
        }

        /// <summary>
        /// Raises an event on the invoker's thread; dropped once the invoker is gone.
        /// </summary>
        private void Raise(Action raise)
        {
            try
            {
                this.invoker.BeginInvoke(raise, null);
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
