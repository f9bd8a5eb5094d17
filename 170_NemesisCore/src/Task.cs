/*
 * Models the simulated device's responses as serializable task objects that write their answer
 * into the request's CallbackData. The base Run keeps the shared rules in one place: it skips null
 * requests, asks the subclass whether it answers this kind of request, enforces the repeat limit,
 * waits Delay milliseconds on the calling thread, then lets the subclass fill in the result.
 * StartStopTask, BroadcastTask and ResponseTask replace Run because they act without a request or
 * group other tasks. The run counter and the broadcast thread are not serialized, so a loaded task
 * starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NemesisCore
{
    /// <summary>
    /// A response of the simulated device: it answers a request (or, started without one, acts on
    /// its own). RepeatCount limits how many times it acts (0 or less: no limit); Delay is the
    /// wait in milliseconds before it acts.
    /// </summary>
    [Serializable]
    public abstract class Task
    {
        /// <summary>
        /// Numbered from 0, so CMD_NO_ERROR is also the value an ErrorCode property holds when a
        /// constructor does not set it.
        /// </summary>
        public enum CommandErrorCode
        {
            CMD_NO_ERROR,
            CMD_ERROR_INVALID_REQUEST_FORMAT,
            CMD_ERROR_INVALID_PARAMETER,
            CMD_ERROR_PENDING_RESPONSE
        }

        public enum CommandResponseType
        {
            CMD_RESPONSE_ACK,
            CMD_RESPONSE_ACK_INTERIM,
            CMD_RESPONSE_NACK
        }

        /// <summary>
        /// Counts the requests answered since the last Reset; being non-serialized, it is 0 again
        /// after a task is loaded.
        /// </summary>
        [NonSerialized]
        private int runCount;

        protected Task(int repeatCount, uint delay, int simId)
        {
            RepeatCount = repeatCount;
            Delay = delay;
            SimId = simId;
        }

        /// <summary>
        /// The base Run limits answers only when this is above 0; BroadcastTask reads it as a send
        /// count instead.
        /// </summary>
        public int RepeatCount { get; set; }

        public uint Delay { get; set; }

        public int SimId { get; set; }

        /// <summary>
        /// Defaults to the runtime class name, for example ReadByIDTask; BroadcastTask returns its
        /// own stored name.
        /// </summary>
        public virtual string DisplayName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// Tells the task that a parameter now has a new value.
        /// </summary>
        public virtual void UpdateConfiguration(uint parameterId, string value)
        {
        }

        /// <summary>
        /// Runs the task for a request (null when started without one); true when it answered it.
        /// </summary>
        internal virtual bool Run(ResponseManager responseManager, CallbackData request)
        {
            // A null request means the task was started without one, for example at simulation
            // start, which plain answering tasks ignore. With RepeatCount 2, the first two
            // matching requests are answered and the third returns false until Reset sets the
            // counter back to 0.
            if (request == null || !Answers(request) || (RepeatCount > 0 && runCount >= RepeatCount))
            {
                return false;
            }
            runCount++;
            if (Delay > 0)
            {
                // The wait blocks the thread that handed in the request, so the answer is written
                // only after it; inside a ResponseTask the delays of its tasks add up.
                Thread.Sleep((int)Delay);
            }
            Answer(request);
            return true;
        }

        /// <summary>Starts the counting of RepeatCount again.</summary>
        internal virtual void Reset()
        {
            runCount = 0;
        }

        /// <summary>Stops what the task still does on its own.</summary>
        internal virtual void Stop()
        {
        }

        /// <summary>True when the task answers this kind of request.</summary>
        protected virtual bool Answers(CallbackData request)
        {
            // Defaults to no match, so a subclass that overrides neither this nor Run answers
            // nothing.
            return false;
        }

        protected virtual void Answer(CallbackData request)
        {
        }
    }

    /// <summary>
    /// Answers a read with the listed values, or with an error code. Requested ids it does not
    /// list are read from the parameter table.
    /// </summary>
    [Serializable]
    public class ReadByIDTask : Task
    {
        [Serializable]
        public struct ParameterData_t
        {
            public uint paramID;
            public string value;
        }

        public ReadByIDTask(List<ParameterData_t> parameterList, int repeatCount, uint delay, int simId)
            : this(parameterList, CommandErrorCode.CMD_NO_ERROR, repeatCount, delay, simId)
        {
        }

        public ReadByIDTask(List<ParameterData_t> parameterList, CommandErrorCode errorCode, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            ParameterList = parameterList ?? new List<ParameterData_t>();
            ErrorCode = errorCode;
        }

        public List<ParameterData_t> ParameterList { get; set; }

        public CommandErrorCode ErrorCode { get; set; }

        public override void UpdateConfiguration(uint parameterId, string value)
        {
            for (int index = 0; index < ParameterList.Count; index++)
            {
                if (ParameterList[index].paramID == parameterId)
                {
                    // ParameterData_t is a struct and the list indexer returns a copy, so the
                    // whole element is replaced instead of setting its value field; every entry
                    // with the id is updated, not only the first.
                    ParameterList[index] = new ParameterData_t { paramID = parameterId, value = value };
                }
            }
        }

        protected override bool Answers(CallbackData request)
        {
            return request.Type == CallbackData.RequestTypes.Read || request.Type == CallbackData.RequestTypes.ReadPeriodic;
        }

        protected override void Answer(CallbackData request)
        {
            // The error code is written first; with an error the request gets no values from this
            // task.
            request.ErrorCode = ErrorCode;
            if (ErrorCode != CommandErrorCode.CMD_NO_ERROR)
            {
                return;
            }
            foreach (ParameterData_t parameter in ParameterList)
            {
                // Only listed values the request asked for are copied: with list {3, 4} and
                // request ids {4, 9}, only id 4 gets a value here.
                if (request.IdList.Contains(parameter.paramID))
                {
                    request.Values[parameter.paramID] = parameter.value;
                }
            }
            // Runs after the listed values are in request.Values, with the data manager of this
            // task's own device.
            ConnectionManager.ReadValues(ConnectionManager.Instance.GetDataManager(SimId), request);
        }
    }

    /// <summary>
    /// Answers a write with an error code; with no error the write is stored.
    /// </summary>
    [Serializable]
    public class WriteByIDTask : Task
    {
        public WriteByIDTask(List<uint> parameterList, CommandErrorCode errorCode, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            // With an empty list Answers is false for every write, since Any finds no id to match.
            ParameterList = parameterList ?? new List<uint>();
            ErrorCode = errorCode;
        }

        public List<uint> ParameterList { get; set; }

        public CommandErrorCode ErrorCode { get; set; }

        protected override bool Answers(CallbackData request)
        {
            // Matches when the write shares at least one id with the list: list {5, 7} against
            // write ids {7, 9} matches.
            return request.Type == CallbackData.RequestTypes.Write && ParameterList.Any(id => request.IdList.Contains(id));
        }

        protected override void Answer(CallbackData request)
        {
            request.ErrorCode = ErrorCode;
            if (ErrorCode == CommandErrorCode.CMD_NO_ERROR)
            {
                // The write is passed on only without an error, so an error code answers the write
                // without storing it.
                ConnectionManager.WriteValues(SimId, request);
            }
        }
    }

    /// <summary>
    /// Answers a read by address with data bytes, or with an error code.
    /// </summary>
    [Serializable]
    public class ReadByAddrTask : Task
    {
        /// <summary>
        /// ErrorCode stays at its default CMD_NO_ERROR, so this form answers with the bytes.
        /// </summary>
        public ReadByAddrTask(uint address, byte[] dataArray, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            Address = address;
            DataArray = dataArray;
        }

        /// <summary>
        /// DataArray stays null here, so the response carries no bytes whichever code is given.
        /// </summary>
        public ReadByAddrTask(uint address, CommandErrorCode errorCode, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            Address = address;
            ErrorCode = errorCode;
        }

        public uint Address { get; set; }

        public byte[] DataArray { get; set; }

        public CommandErrorCode ErrorCode { get; set; }

        protected override bool Answers(CallbackData request)
        {
            // Matches on the request type alone; the task's Address is not compared with the
            // request.
            return request.Type == CallbackData.RequestTypes.ReadByAddress;
        }

        protected override void Answer(CallbackData request)
        {
            request.ErrorCode = ErrorCode;
            // With an error the response bytes are set to null rather than left as they were.
            request.ResponseBytes = ErrorCode == CommandErrorCode.CMD_NO_ERROR ? DataArray : null;
        }
    }

    /// <summary>
    /// Answers a write by address with an error code.
    /// </summary>
    [Serializable]
    public class WriteByAddrTask : Task
    {
        public WriteByAddrTask(uint address, uint dataLength, byte addressSize, byte lengthSize, CommandErrorCode errorCode, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            Address = address;
            DataLength = dataLength;
            AddressSize = addressSize;
            LengthSize = lengthSize;
            ErrorCode = errorCode;
        }

        public uint Address { get; set; }

        public uint DataLength { get; set; }

        public byte AddressSize { get; set; }

        public byte LengthSize { get; set; }

        public CommandErrorCode ErrorCode { get; set; }

        protected override bool Answers(CallbackData request)
        {
            return request.Type == CallbackData.RequestTypes.WriteByAddress;
        }

        protected override void Answer(CallbackData request)
        {
            request.ErrorCode = ErrorCode;
        }
    }

    /// <summary>
    /// Answers a request for a parameter's address with the address, or with an error code.
    /// </summary>
    [Serializable]
    public class ReadParamAddrTask : Task
    {
        public ReadParamAddrTask(uint address, CommandErrorCode errorCode, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            Address = address;
            ErrorCode = errorCode;
        }

        public uint Address { get; set; }

        public CommandErrorCode ErrorCode { get; set; }

        protected override bool Answers(CallbackData request)
        {
            return request.Type == CallbackData.RequestTypes.ReadParamAddress;
        }

        protected override void Answer(CallbackData request)
        {
            request.ErrorCode = ErrorCode;
            // The address is written even when ErrorCode reports an error.
            request.Address = Address;
        }
    }

    /// <summary>
    /// Answers a service request that begins with the service ids with the response bytes.
    /// </summary>
    [Serializable]
    public class ServiceTask : Task
    {
        public ServiceTask(byte[] serviceIDArray, byte[] responseArray, CommandResponseType responseType, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            // A null id array becomes empty, and an empty prefix matches every service request
            // whose bytes are not null.
            ServiceIDArray = serviceIDArray ?? new byte[0];
            ResponseArray = responseArray;
            ResponseType = responseType;
        }

        public byte[] ServiceIDArray { get; set; }

        public byte[] ResponseArray { get; set; }

        public CommandResponseType ResponseType { get; set; }

        protected override bool Answers(CallbackData request)
        {
            // Matches on a prefix: ids {0x10, 0x03} match request bytes {0x10, 0x03, 0x01} but not
            // {0x10}, which is shorter than the ids.
            return request.Type == CallbackData.RequestTypes.Service && request.Bytes != null
                && request.Bytes.Length >= ServiceIDArray.Length && request.Bytes.Take(ServiceIDArray.Length).SequenceEqual(ServiceIDArray);
        }

        protected override void Answer(CallbackData request)
        {
            request.ResponseType = ResponseType;
            request.ResponseBytes = ResponseArray;
        }
    }

    public enum StartStopEnum_t
    {
        Start,
        Stop
    }

    /// <summary>
    /// Starts or stops the task of another event of the same device (e.g. a broadcast).
    /// </summary>
    [Serializable]
    public class StartStopTask : Task
    {
        public StartStopTask(int eventId, StartStopEnum_t action, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            EventId = eventId;
            Action = action;
        }

        public int EventId { get; set; }

        public StartStopEnum_t Action { get; set; }

        /// <summary>
        /// Replaces the base Run, ignoring the request, Answers and RepeatCount, so it acts on
        /// every call, also with no request. Returning false means it never counts as answering;
        /// the result of HandleRequest rests on the other tasks.
        /// </summary>
        internal override bool Run(ResponseManager responseManager, CallbackData request)
        {
            if (Delay > 0)
            {
                Thread.Sleep((int)Delay);
            }
            if (Action == StartStopEnum_t.Start)
            {
                // StartEvent resets the target task's repeat count and runs it without a request;
                // an id not in the list is ignored.
                responseManager.StartEvent(EventId);
            }
            else
            {
                responseManager.StopEvent(EventId);
            }
            return false;
        }
    }

    /// <summary>
    /// Sends a message on the device's datalink RepeatCount times, Delay milliseconds apart
    /// (with no repeat count: until stopped, or once when there is no delay either).
    /// </summary>
    [Serializable]
    public class BroadcastTask : Task
    {
        private readonly string displayName;

        private readonly object syncObj = new object();

        /// <summary>
        /// Thread and signal are not serialized, so a loaded broadcast has neither until its first
        /// Run.
        /// </summary>
        [NonSerialized]
        private ManualResetEvent stopSignal;

        [NonSerialized]
        private Thread sender;

        public BroadcastTask(string displayName, byte[] message, int repeatCount, uint delay, int simId)
            : base(repeatCount, delay, simId)
        {
            this.displayName = displayName;
            Message = message ?? new byte[0];
        }

        public byte[] Message { get; set; }

        public override string DisplayName
        {
            get { return displayName; }
        }

        internal override bool Run(ResponseManager responseManager, CallbackData request)
        {
            lock (syncObj)
            {
                // Only one sender thread runs at a time; a Run while one is still sending does
                // nothing.
                if (sender != null && sender.IsAlive)
                {
                    return false;
                }
                // RepeatCount 3 gives three sends; RepeatCount 0 with Delay 500 gives int.MaxValue
                // sends, in effect until stopped; RepeatCount 0 with Delay 0 gives one send.
                int count = RepeatCount > 0 ? RepeatCount : (Delay > 0 ? int.MaxValue : 1);
                var signal = new ManualResetEvent(false);
                // Each run gets a new signal and the thread keeps its own local copy, so Stop sets
                // the signal of the latest run.
                stopSignal = signal;
                sender = new Thread(() =>
                {
                    for (int index = 0; index < count; index++)
                    {
                        // The first pass waits 0 ms and sends at once; later passes wait Delay and
                        // end early when stopped. RepeatCount 3 with Delay 100 sends at about 0,
                        // 100 and 200 ms.
                        if (signal.WaitOne(index == 0 ? 0 : (int)Delay))
                        {
                            break;
                        }
                        try
                        {
                            ConnectionManager.Instance.SendOnDatalink(SimId, Message);
                        }
                        catch (Exception ex)
                        {
                            // Any failure of a send ends this broadcast; it is only logged, not
                            // raised to the caller.
                            NemesisPCLTraceMessage.UpdateLog("BroadcastTask", "Broadcast stopped: " + ex.Message);
                            break;
                        }
                    }
                });
                sender.IsBackground = true;
                sender.Start();
            }
            // Returns without waiting for the thread, and with false, so a broadcast never answers
            // a request itself.
            return false;
        }

        /// <summary>
        /// Only sets the signal: the thread ends at its next wait, and a send already in progress
        /// finishes. Before the first Run there is no signal and nothing happens.
        /// </summary>
        internal override void Stop()
        {
            lock (syncObj)
            {
                if (stopSignal != null)
                {
                    stopSignal.Set();
                }
            }
        }
    }

    /// <summary>
    /// The tasks that answer one event, in order. An auto-run response also runs when the
    /// simulation starts.
    /// </summary>
    [Serializable]
    public class ResponseTask : Task
    {
        /// <summary>
        /// RepeatCount and Delay are 0 here; this Run does not use them, and each grouped task
        /// keeps its own.
        /// </summary>
        public ResponseTask(List<Task> taskList, bool isAutoRun, int simId)
            : base(0, 0u, simId)
        {
            TaskList = taskList ?? new List<Task>();
            IsAutoRun = isAutoRun;
        }

        public List<Task> TaskList { get; set; }

        public bool IsAutoRun { get; set; }

        public override void UpdateConfiguration(uint parameterId, string value)
        {
            foreach (Task task in TaskList)
            {
                task.UpdateConfiguration(parameterId, value);
            }
        }

        /// <summary>
        /// Runs every non-null task in list order, also after one has answered, since |= does not
        /// stop early. For [ReadByIDTask, BroadcastTask] on a read, the read is answered, the
        /// broadcast starts and the result is true.
        /// </summary>
        internal override bool Run(ResponseManager responseManager, CallbackData request)
        {
            bool answered = false;
            foreach (Task task in TaskList.Where(task => task != null))
            {
                answered |= task.Run(responseManager, request);
            }
            return answered;
        }

        internal override void Reset()
        {
            // Passes the reset on to every non-null task, so nested groups are reset too.
            TaskList.Where(task => task != null).ToList().ForEach(task => task.Reset());
        }

        internal override void Stop()
        {
            TaskList.Where(task => task != null).ToList().ForEach(task => task.Stop());
        }
    }
}
