// TEMPORARY gap file: the NemesisCore members that 005_part/src/Module1.cs calls.
// The helper writing NemesisCore (170_NemesisCore) must provide every one of these, with these signatures.
namespace NemesisCore
{
    using System.Collections.Generic;

    public interface IRequestCallback { }

    public enum NemesisExceptionCode_t { NEMESIS_ERR_UNKNOWN, NEMESIS_ERR_INVALID_PARAM, NEMESIS_ERR_GET_DATA_MANAGER_FAIL }
    public enum NemesisErrorType_t { NEMESIS_ERR_GENERAL }

    public class NemesisException : System.Exception
    {
        public NemesisException(string message, NemesisExceptionCode_t code, NemesisErrorType_t type, string file, uint line) { }
        public NemesisExceptionCode_t getExceptionCode() { return default(NemesisExceptionCode_t); }
    }

    public abstract class Event { }
    public class ReadByIdEvent : Event { }

    public abstract class Task
    {
        public virtual void UpdateConfiguration(uint parameterId, string value) { }
    }

    public class ResponseManager
    {
        public class EventData { public Event eventTrigger; }
        public Dictionary<EventData, Task> EventList { get { return null; } }
        /// <summary>Returns true when the response manager answered the request itself.</summary>
        public unsafe bool HandleRequestData(void* requestData) { return false; }
    }

    public class DataManager
    {
        public int GetPCLParameterValue(uint parameterId) { return 0; }
        public string ConvertPCLValueToString(uint parameterId, int pclValue) { return null; }
        public uint GetParameterId(string parameterName) { return 0; }
        public void SetParameterValue(uint parameterId, string value, string formula) { }
    }

    public class ConnectionManager
    {
        public enum ConnInstructionProtocol { CONN_INST_J1939CPP, CONN_INST_J1939Public }
        public static ConnectionManager Instance { get { return null; } }
        public ResponseManager GetResponseManager(int simId) { return null; }
        public DataManager GetDataManager(int simId) { return null; }
        public ConnInstructionProtocol GetDeviceProtocol(int simId) { return default(ConnInstructionProtocol); }
    }
}
