using System.Collections.Generic;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The kinds of instruction a request holds.
    /// </summary>
    public enum EnumInstructionSet { READ, WRITE, SELECT, RELEASE, TAGINFORMATION }

    /// <summary>
    /// The ECM data types an instruction names.
    /// </summary>
    public static class ConstEcmTypes
    {
        public const int U8 = 1;
        public const int DSB = 2;
    }

    /// <summary>
    /// How a read or write converts the value: both work in the user's units (the display value).
    /// </summary>
    public static class ConstECMOperationCodes
    {
        public const int ECMOPREADASVALUEINUSERUNITS = 1;
        public const int ECMOPWRITEASVALUEINUSERUNITS = 2;
    }

    /// <summary>
    /// The protocol type of a tagged parameter.
    /// </summary>
    public enum ParameterType { PARAMTYPEINT21 = 21 }

    /// <summary>
    /// What a request's results carry: the status of each instruction only, or its data too.
    /// </summary>
    public enum RequestedInstructionResultType { RESULTTYPESTATUS, RESULTTYPEDATA }

    /// <summary>
    /// A request to an ECM, built instruction by instruction and run by ECMObject.WriteECMData;
    /// the request that comes back holds the results, one an instruction: the init instructions
    /// first, then the others in the order they were added, then the terminate instructions.
    /// </summary>
    public interface IServiceResult
    {
        RequestedInstructionResultType InstructionResultType { get; set; }

        void AddInstruction(string token, int instruction, object ecmType, int value, int operationCode);

        void AddInitInstruction(string sourceAddressId, int instruction, object ecmType, int value, int operationCode);

        void AddTerminateInstruction(string ecmName, int instruction, object ecmType, int value, int operationCode);

        void AddProtocolInstructionEx(int instruction, int ecmType, byte parameterType, object data, string sourceAddressId, string token, int value, int size);

        void GetInstruction(int index, out int status, out string value);
    }

    public interface IServiceResult2 : IServiceResult
    {
        /// <summary>
        /// The error code of the request's last run; 0 before it has run and after a run that
        /// succeeded.
        /// </summary>
        int GetErrorCode();
    }

    /// <summary>
    /// A request for one ECM (its name), its source address and the token it was made for.
    /// </summary>
    public class ServiceResult : IServiceResult2
    {
        /// <summary>
        /// One instruction and, once the request has run, its status and value.
        /// </summary>
        internal class Instruction
        {
            public EnumInstructionSet Kind;
            public string Target;
            public int Value;
            public int Status;
            public string Result;
        }

        private readonly List<Instruction> init = new List<Instruction>();
        private readonly List<Instruction> body = new List<Instruction>();
        private readonly List<Instruction> terminate = new List<Instruction>();

        public ServiceResult(string ecmName, string sourceAddressId, string token)
        {
            EcmName = ecmName;
            SourceAddressId = sourceAddressId;
            Token = token;
        }

        public string EcmName { get; }

        public string SourceAddressId { get; }

        public string Token { get; }

        /// <summary>
        /// The data service of the ECM the request runs on, given by ECMObject.GetECMData.
        /// </summary>
        internal IDataService Service { get; set; }

        internal int ErrorCode { get; set; }

        public RequestedInstructionResultType InstructionResultType { get; set; }

        /// <summary>
        /// All the instructions, in the order they run.
        /// </summary>
        internal IEnumerable<Instruction> Instructions
        {
            get
            {
                foreach (Instruction instruction in init) yield return instruction;
                foreach (Instruction instruction in body) yield return instruction;
                foreach (Instruction instruction in terminate) yield return instruction;
            }
        }

        public void AddInstruction(string token, int instruction, object ecmType, int value, int operationCode)
        {
            body.Add(new Instruction { Kind = (EnumInstructionSet)instruction, Target = token, Value = value });
        }

        public void AddInitInstruction(string sourceAddressId, int instruction, object ecmType, int value, int operationCode)
        {
            init.Add(new Instruction { Kind = (EnumInstructionSet)instruction, Target = sourceAddressId, Value = value });
        }

        public void AddTerminateInstruction(string ecmName, int instruction, object ecmType, int value, int operationCode)
        {
            terminate.Add(new Instruction { Kind = (EnumInstructionSet)instruction, Target = ecmName, Value = value });
        }

        /// <summary>
        /// A tag instruction asks for the value of a parameter of the ECM (the token) in the results.
        /// </summary>
        public void AddProtocolInstructionEx(int instruction, int ecmType, byte parameterType, object data, string sourceAddressId, string token, int value, int size)
        {
            body.Add(new Instruction { Kind = (EnumInstructionSet)instruction, Target = token, Value = value });
        }

        /// <summary>
        /// The status (0 when it succeeded, else an ECMServicesErrorCodes value) and value of an
        /// instruction, by its place in the order the instructions ran.
        /// </summary>
        public void GetInstruction(int index, out int status, out string value)
        {
            var all = new List<Instruction>(Instructions);
            status = all[index].Status;
            value = all[index].Result;
        }

        public int GetErrorCode()
        {
            return ErrorCode;
        }
    }
}
