using System;
using System.Collections.Generic;

namespace NemesisCore
{
    /// <summary>
    /// A request that reached a simulated device, and the answer the simulator gave it.
    /// </summary>
    /// <remarks>
    /// The request side is the type, the ids (parameter ids, a service id, or the parameter of an
    /// address read), the values to write, the address and length, and the raw bytes (service
    /// request or data written by address). The answer side is filled in by the simulator: the
    /// values read, the error code, the response type, the response bytes and the address found.
    /// </remarks>
    [Serializable]
    public class CallbackData
    {
        /// <summary>
        /// Kinds of requests.
        /// </summary>
        public enum RequestTypes
        {
            Read,
            ReadPeriodic,
            Write,
            Reset,
            Control,
            Service,
            ReadByAddress,
            WriteByAddress,
            ReadParamAddress
        }

        public CallbackData(RequestTypes type, List<uint> idList, object data)
        {
            Type = type;
            IdList = idList ?? new List<uint>();
            Data = data;
            Timestamp = DateTime.Now;
            Values = new Dictionary<uint, string>();
        }

        public RequestTypes Type { get; private set; }

        public List<uint> IdList { get; private set; }

        /// <summary>The request data as text, shown in the request table.</summary>
        public object Data { get; set; }

        public DateTime Timestamp { get; set; }

        /// <summary>Values to write (write request), then the values read (read answer).</summary>
        public Dictionary<uint, string> Values { get; private set; }

        public uint Address { get; set; }

        public uint Length { get; set; }

        /// <summary>Raw request bytes: the service request, or the data written by address.</summary>
        public byte[] Bytes { get; set; }

        public Task.CommandErrorCode ErrorCode { get; set; }

        public Task.CommandResponseType ResponseType { get; set; }

        /// <summary>Bytes of the answer: the service response or the data read by address.</summary>
        public byte[] ResponseBytes { get; set; }

        /// <summary>True when a response task, not the parameter table, gave the answer.</summary>
        public bool AnsweredByTask { get; set; }
    }
}
