using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace NemesisCore
{
    /// <summary>
    /// The events and response tasks of one simulated device. A request that triggers an event
    /// runs the event's task; tasks of start events and auto-run responses (broadcasts) run when
    /// the simulation starts.
    /// </summary>
    public class ResponseManager : IConfiguration
    {
        /// <summary>
        /// An event in the list, with the id AddEventTask gave it.
        /// </summary>
        [Serializable]
        public class EventData
        {
            public int eventId;
            public Event eventTrigger;
        }

        private readonly Dictionary<EventData, Task> eventList = new Dictionary<EventData, Task>();
        private int nextEventId;
        private bool started;

        public ResponseManager(int simId)
        {
            SimId = simId;
        }

        /// <summary>The simulated device this response manager belongs to.</summary>
        public int SimId { get; private set; }

        /// <summary>The events and their tasks (the live list).</summary>
        public Dictionary<EventData, Task> EventList
        {
            get { return eventList; }
        }

        /// <summary>
        /// Adds an event with its task and returns the event's id. While the simulation runs, a
        /// task that runs at start is started at once.
        /// </summary>
        public int AddEventTask(Event eventTrigger, Task task)
        {
            if (eventTrigger == null || task == null)
            {
                throw new NemesisException("Event and task must both be given", NemesisExceptionCode_t.INVALID_ARGUMENTS, NemesisErrorType_t.NULL_ARGUMENT_ERROR, "ResponseManager.AddEventTask", 0u);
            }
            EventData eventData;
            lock (eventList)
            {
                eventData = new EventData { eventId = nextEventId++, eventTrigger = eventTrigger };
                eventList.Add(eventData, task);
            }
            if (started && RunsAtStart(eventData, task))
            {
                task.Run(this, null);
            }
            return eventData.eventId;
        }

        public void RemoveEvent(int eventId)
        {
            KeyValuePair<EventData, Task> entry = Find(eventId);
            if (entry.Key == null)
            {
                throw new NemesisException("Unknown event id " + eventId, NemesisExceptionCode_t.INVALID_ARGUMENT, NemesisErrorType_t.OUT_OF_RANGE_ERROR, "ResponseManager.RemoveEvent", 0u);
            }
            entry.Value.Stop();
            lock (eventList)
            {
                eventList.Remove(entry.Key);
            }
        }

        /// <summary>
        /// Starts answering: repeat counts start again, and start events and auto-run responses run.
        /// </summary>
        public void Start()
        {
            started = true;
            foreach (var entry in Snapshot())
            {
                entry.Value.Reset();
                if (RunsAtStart(entry.Key, entry.Value))
                {
                    entry.Value.Run(this, null);
                }
            }
        }

        /// <summary>
        /// Stops every task that still acts on its own (broadcasts).
        /// </summary>
        public void Stop()
        {
            started = false;
            foreach (var entry in Snapshot())
            {
                entry.Value.Stop();
            }
        }

        /// <summary>
        /// Runs the tasks of every event the request triggers; true when a task answered it.
        /// </summary>
        public bool HandleRequest(CallbackData request)
        {
            bool answered = false;
            foreach (var entry in Snapshot())
            {
                if (entry.Key.eventTrigger.IsTriggeredBy(request))
                {
                    answered |= entry.Value.Run(this, request);
                }
            }
            request.AnsweredByTask = answered;
            return answered;
        }

        /// <summary>
        /// HandleRequest for a request of the native request handler. Layout read: +16 int request
        /// type (CallbackData.RequestTypes); read requests: +24 uint count, +28 pointer to the uint
        /// ids; write requests: +20 uint count, +24 pointer to 8-byte entries (uint id, int PCL
        /// value). Returns true when a response task answered the request itself.
        /// </summary>
        public unsafe bool HandleRequestData(void* requestData)
        {
            if (requestData == null)
            {
                return false;
            }
            byte* request = (byte*)requestData;
            var type = (CallbackData.RequestTypes)(*(int*)(request + 16));
            var ids = new List<uint>();
            var values = new Dictionary<uint, string>();
            if (type == CallbackData.RequestTypes.Read || type == CallbackData.RequestTypes.ReadPeriodic)
            {
                uint count = *(uint*)(request + 24);
                uint* idArray = *(uint**)(request + 28);
                for (uint index = 0u; index < count; index++)
                {
                    ids.Add(idArray[index]);
                }
            }
            else if (type == CallbackData.RequestTypes.Write)
            {
                uint count = *(uint*)(request + 20);
                byte* entries = *(byte**)(request + 24);
                DataManager dataManager = ConnectionManager.Instance.GetDataManager(SimId);
                for (uint index = 0u; index < count; index++)
                {
                    uint id = *(uint*)(entries + index * 8u);
                    ids.Add(id);
                    values[id] = dataManager == null ? null : dataManager.ConvertPCLValueToString(id, *(int*)(entries + index * 8u + 4));
                }
            }
            var callbackData = new CallbackData(type, ids, null);
            foreach (var value in values)
            {
                callbackData.Values[value.Key] = value.Value;
            }
            return HandleRequest(callbackData);
        }

        /// <summary>
        /// Writes the events and tasks as one line (binary serialized, base 64).
        /// </summary>
        public void SaveConfiguration(TextWriter streamWriter)
        {
            if (streamWriter == null)
            {
                return;
            }
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, Snapshot());
                streamWriter.WriteLine(Convert.ToBase64String(stream.ToArray()));
            }
        }

        /// <summary>
        /// Adds the events and tasks of a line SaveConfiguration wrote, under their saved ids; the
        /// events get this device's parameter table.
        /// </summary>
        public void LoadConfiguration(TextReader streamReader)
        {
            if (streamReader == null)
            {
                return;
            }
            List<KeyValuePair<EventData, Task>> entries;
            try
            {
                using (var stream = new MemoryStream(Convert.FromBase64String(streamReader.ReadLine() ?? string.Empty)))
                {
                    entries = (List<KeyValuePair<EventData, Task>>)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is System.Runtime.Serialization.SerializationException)
            {
                throw new NemesisException(ex.Message, NemesisExceptionCode_t.LoadFailed, NemesisErrorType_t.ParseResponseError, "ResponseManager.LoadConfiguration", 0u);
            }
            DataManager dataManager = ConnectionManager.Instance.GetDataManager(SimId);
            lock (eventList)
            {
                foreach (var entry in entries)
                {
                    entry.Key.eventTrigger.DataManager = dataManager;
                    eventList.Add(entry.Key, entry.Value);
                    nextEventId = Math.Max(nextEventId, entry.Key.eventId + 1);
                }
            }
        }

        internal void StartEvent(int eventId)
        {
            KeyValuePair<EventData, Task> entry = Find(eventId);
            if (entry.Key != null)
            {
                entry.Value.Reset();
                entry.Value.Run(this, null);
            }
        }

        internal void StopEvent(int eventId)
        {
            KeyValuePair<EventData, Task> entry = Find(eventId);
            if (entry.Key != null)
            {
                entry.Value.Stop();
            }
        }

        /// <summary>Stops every task and empties the list.</summary>
        internal void Clear()
        {
            Stop();
            lock (eventList)
            {
                eventList.Clear();
            }
        }

        private static bool RunsAtStart(EventData eventData, Task task)
        {
            var response = task as ResponseTask;
            return eventData.eventTrigger is StartEvent || (response != null && response.IsAutoRun);
        }

        private KeyValuePair<EventData, Task> Find(int eventId)
        {
            lock (eventList)
            {
                return eventList.FirstOrDefault(entry => entry.Key.eventId == eventId);
            }
        }

        private List<KeyValuePair<EventData, Task>> Snapshot()
        {
            lock (eventList)
            {
                return eventList.ToList();
            }
        }
    }
}
