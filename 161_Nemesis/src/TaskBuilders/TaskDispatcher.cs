/*
 * Turns the parameter objects that describe a task into NemesisCore task objects, either building
 * a new task or updating an existing one. DispatchTask picks a private builder from the runtime
 * class name of the parameters object. Each builder converts fields such as the error code, byte
 * strings or name/offset pairs into the forms the task classes take. The operation type decides
 * the path: Save constructs a fresh task, Modify writes into the task passed in, and any other
 * value returns that task unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Nemesis;
using NemesisCore;

namespace TaskBuilders
{
    internal class TaskDispatcher
    {
        /// <summary>
        /// Returns null when the parameters' class name matches no case. The objID value only
        /// reaches the constructors on Save; Modify leaves the existing task's ID as it was.
        /// </summary>
        public Task DispatchTask(Task task, BaseTaskParameters taskParams
            , int objID, ManipulationType opType)
        {
            Task ret = null;
            // Get the type of the object
            string sType = taskParams.GetType().Name;
            // The match is on the exact runtime class name without its namespace, so a subclass of
            // one of these parameter types falls through every case and yields null.
            switch (sType)
            {
                case "StartStopTaskParameters":
                    ret = BuildStartStopTask((Task)task, (StartStopTaskParameters)taskParams, objID, opType);
                    break;
                case "WriteByNameTaskParameters":
                    ret = BuildWriteByNameTask((Task)task, (WriteByNameTaskParameters)taskParams, objID, opType);
                    break;
                case "ReadParameterAddressTaskParameters":
                    ret = BuildReadParamAddrTask((Task)task, (ReadParameterAddressTaskParameters)taskParams, objID, opType);
                    break;
                case "ReadByAddressTaskParameters":
                    ret = BuildReadByAddressTask((Task)task, (ReadByAddressTaskParameters)taskParams, objID, opType);
                    break;
                case "ReadByIDTaskParameters":
                    ret = BuildReadByIdTask((Task)task, (ReadByIDTaskParameters)taskParams, objID, opType);
                    break;
                case "ReadByNameTaskParameters":
                    ret = BuildReadByNameTask((Task)task, (ReadByNameTaskParameters)taskParams, objID, opType);
                    break;
                case "ServiceTaskParameters":
                    ret = BuildServiceTask((Task)task, (ServiceTaskParameters)taskParams, objID, opType);
                    break;
                case "WriteByAddressTaskParameters":
                    ret = BuildWriteByAddressTask((Task)task, (WriteByAddressTaskParameters)taskParams, objID, opType);
                    break;
                case "WriteByIDTaskParameters":
                    ret = BuildWriteByIdTask((Task)task, (WriteByIDTaskParameters)taskParams, objID, opType);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// In Modify the passed task must really be a WriteByAddrTask, because the as-cast gives
        /// null for any other type and the property writes would then throw a
        /// NullReferenceException.
        /// </summary>
        private static Task BuildWriteByAddressTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            WriteByAddrTask retVal = o as WriteByAddrTask;
            Nemesis.WriteByAddressTaskParameters param = s as Nemesis.WriteByAddressTaskParameters;
            // The numeric error code is cast straight to the enum, so both enums must keep the
            // same underlying values.
            NemesisCore.Task.CommandErrorCode errorCode
                = (NemesisCore.Task.CommandErrorCode)param.ErrorCode;
            if (v == Nemesis.ManipulationType.Save)
            {
                retVal = new WriteByAddrTask(param.Address
                    , param.DataLength, param.AddressSize, param.LengthSize
                    , errorCode, param.RepeatCount, param.Delay, u);
            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                // Modify updates only the address, sizes, length and error code; the repeat count
                // and delay on the existing task are kept.
                retVal.Address = param.Address;
                retVal.AddressSize = param.AddressSize;
                retVal.DataLength = param.DataLength;
                retVal.LengthSize = param.LengthSize;
                retVal.ErrorCode = errorCode;
            }
            return retVal;
        }
        private static Task BuildStartStopTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            StartStopTask retVal = o as StartStopTask;
            Nemesis.StartStopTaskParameters param = s as Nemesis.StartStopTaskParameters;
            if (v == Nemesis.ManipulationType.Save)
            {
                if (param.SelectedIndex == 1)
                {
                    retVal = new StartStopTask(param.EventID, StartStopEnum_t.Stop
                                , param.RepeatCount, param.Delay, u);
                }
                else
                {
                    retVal = new StartStopTask(param.EventID, StartStopEnum_t.Start
                                 , param.RepeatCount, param.Delay, u);
                }
            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                // Only the event ID and the action change here; the repeat count and delay are
                // left as they were.
                retVal.EventId = param.EventID;
                retVal.Action = (param.SelectedIndex == 1) ? StartStopEnum_t.Stop : StartStopEnum_t.Start;
            }
            return retVal;
        }
        private static Task BuildServiceTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            // Encoding.Default is the platform's default encoding, so the bytes produced for
            // non-ASCII text depend on where the code runs.
            Encoding e = Encoding.Default;
            ServiceTask retVal = o as ServiceTask;
            Nemesis.ServiceTaskParameters param = s as Nemesis.ServiceTaskParameters;
            // Both strings are encoded before the operation type is checked, so a null ServiceIDs
            // or Responses throws on every path, even one that would go on to return the task
            // unchanged.
            byte[] serviceIDByte = e.GetBytes(param.ServiceIDs);
            byte[] responseByte = e.GetBytes(param.Responses);
            NemesisCore.Task.CommandResponseType responseType = (NemesisCore.Task.CommandResponseType)param.ResponseType;
            if (v == Nemesis.ManipulationType.Save)
            {
                retVal = new ServiceTask(serviceIDByte, responseByte, responseType
                    , param.RepeatCount, param.Delay,  u);
            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                retVal.ServiceIDArray = serviceIDByte;
                retVal.ResponseArray = responseByte;
            }
            return retVal;
        }
        private static Task BuildReadParamAddrTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            ReadParamAddrTask retVal = o as ReadParamAddrTask;
            Nemesis.ReadParameterAddressTaskParameters param = s as Nemesis.ReadParameterAddressTaskParameters;
            NemesisCore.Task.CommandErrorCode errorCode
                = (NemesisCore.Task.CommandErrorCode)param.ErrorCodeValue;
            if (v == Nemesis.ManipulationType.Save)
            {
                // The single Save path passes the error code even when it is the enum's default
                // value, unlike the read-by-ID and read-by-address builders.
                retVal = new ReadParamAddrTask(param.Address, errorCode, param.RepeatCount, param.Delay, u);

            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                retVal.Address = param.Address;
                retVal.ErrorCode = errorCode;
            }
            return retVal;
        }
        private static Task BuildWriteByIdTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            WriteByIDTask retVal = o as WriteByIDTask;
            WriteByIDTaskParameters param = s as WriteByIDTaskParameters;
            // convert param.ErrorCode from Nemesis.ErrorCode to NemsisCore.Task.CommandErrorcode type
            NemesisCore.Task.CommandErrorCode errorCode
                = (NemesisCore.Task.CommandErrorCode)param.ErrorCode;
            if (v == Nemesis.ManipulationType.Save)
            {
                retVal = new WriteByIDTask(param.ParameterList, errorCode,
                    param.RepeatCount, param.Delay, u);
            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                retVal.ParameterList = param.ParameterList;
                retVal.ErrorCode = errorCode;
            }
            return retVal;
        }
        /// <summary>
        /// A write by name yields a WriteByIDTask, and Modify expects that type. Each name/offset
        /// pair is packed into one 32-bit ID, so name-based and ID-based writes end up in the same
        /// task class.
        /// </summary>
        private static Task BuildWriteByNameTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            WriteByIDTask retVal = o as WriteByIDTask;
            Nemesis.WriteByNameTaskParameters param = s as Nemesis.WriteByNameTaskParameters;
            // convert param.ErrorCode from Nemesis.ErrorCode to NemsisCore.Task.CommandErrorcode type
            NemesisCore.Task.CommandErrorCode errorCode
                = (NemesisCore.Task.CommandErrorCode)param.ErrorCode;
            // The list is built before the Save/Modify check and so is created even when the
            // operation type matches neither branch.
            List<UInt32> paramList = new List<UInt32>();
            foreach (Nemesis.NameOffset id in param.ParameterList)
            {
                UInt32 tName = id.ParameterNameTableName;
                UInt32 tOffset = id.ParameterNameTableOffset;
                // Formats each half as uppercase hex and left-pads it with zeros to four digits,
                // so that concatenation puts the name in the high 16 bits and the offset in the
                // low 16 bits.
                string pName = tName.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
                string pOffset = tOffset.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
                while (pName.Length < 4)
                {
                    pName = "0" + pName;
                }
                while (pOffset.Length < 4)
                {
                    pOffset = "0" + pOffset;
                }
                // Example: name 0x12 and offset 0x3A become "0012" + "003A" = 0x0012003A =
                // 1179706. A half above 0xFFFF is not padded or truncated, so the string grows
                // beyond four digits. Nine or more digits make Parse throw an OverflowException,
                // and a five-digit half shifts the other half.
                UInt32 pID = UInt32.Parse(pName + pOffset, NumberStyles.HexNumber
                    , CultureInfo.InvariantCulture);
                paramList.Add(pID);
            }
            if (v == Nemesis.ManipulationType.Save)
            {
                retVal = new WriteByIDTask(paramList, errorCode, param.RepeatCount, param.Delay, u);

            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                retVal.ParameterList = paramList;
                retVal.ErrorCode = errorCode;
            }
            return retVal;
        }
        private static Task BuildReadByIdTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            ReadByIDTask retVal = o as ReadByIDTask;
            Nemesis.ReadByIDTaskParameters param = s as Nemesis.ReadByIDTaskParameters;
            NemesisCore.Task.CommandErrorCode errorCode;
            errorCode = (NemesisCore.Task.CommandErrorCode)param.ErrorCode;
            List<NemesisCore.ReadByIDTask.ParameterData_t> list;
            list = BuildParameterDataFromIds(param.ParameterData);
            if (v == Nemesis.ManipulationType.Save)
            {
                // A default (zero) error code selects the constructor that takes no error code;
                // any other value is passed in.
                if (errorCode == default(NemesisCore.Task.CommandErrorCode))
                {
                    retVal = new ReadByIDTask(list
                        , param.RepeatCount, param.Delay, u);
                }
                else
                {
                    retVal = new ReadByIDTask(list, errorCode
                        ,  param.RepeatCount, param.Delay, u);
                }
            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                // Modify always assigns the error code, including the default value that Save
                // would have left out of the constructor.
                retVal.ParameterList = list;
                retVal.ErrorCode = errorCode;
            }
            return retVal;
        }
        private static Task BuildReadByNameTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            ReadByIDTask retVal = o as ReadByIDTask;
            Nemesis.ReadByNameTaskParameters param = s as Nemesis.ReadByNameTaskParameters;
            NemesisCore.Task.CommandErrorCode errorCode
                = (NemesisCore.Task.CommandErrorCode)param.ErrorCode;
            List<NemesisCore.ReadByIDTask.ParameterData_t> list;
            // The names are converted to numeric IDs first, so the resulting ReadByIDTask is the
            // same as one built from explicit IDs.
            list = BuildParameterDataFromNames(param.ParameterData);
            if (v == Nemesis.ManipulationType.Save)
            {
                if (errorCode == default(NemesisCore.Task.CommandErrorCode))
                {
                    retVal = new ReadByIDTask(list
                        , param.RepeatCount, param.Delay, u);
                }
                else
                {
                    retVal = new ReadByIDTask(list, errorCode
                        , param.RepeatCount, param.Delay, u);
                }
            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                retVal.ParameterList = list;
                retVal.ErrorCode = errorCode;
            }
            return retVal;
        }
        /// <summary>
        /// Produces one entry per key, in the dictionary's enumeration order, with the mapped
        /// string as the value. An empty dictionary gives an empty list, and since keys are unique
        /// no ID repeats.
        /// </summary>
        private static List<NemesisCore.ReadByIDTask.ParameterData_t> BuildParameterDataFromIds(Dictionary<UInt32, string> o)
        {
            List<NemesisCore.ReadByIDTask.ParameterData_t> r 
                = new List<NemesisCore.ReadByIDTask.ParameterData_t>();
            foreach(UInt32 k in o.Keys)
            {
                NemesisCore.ReadByIDTask.ParameterData_t p 
                    = new NemesisCore.ReadByIDTask.ParameterData_t();
                p.paramID = k;
                p.value = o[k];
                r.Add(p);
            }
            return r;
        }
        /// <summary>
        /// Packs each name/offset key into a 32-bit ID with the same padding and hex concatenation
        /// as the write-by-name builder, and pairs it with the dictionary value. The limits on
        /// halves above 0xFFFF hold here too.
        /// </summary>
        private static List<NemesisCore.ReadByIDTask.ParameterData_t> BuildParameterDataFromNames(Dictionary<NameOffset, string> o)
        {
            List<NemesisCore.ReadByIDTask.ParameterData_t> r
                = new List<NemesisCore.ReadByIDTask.ParameterData_t>();
            foreach (KeyValuePair<NameOffset, string> p in o)
            {
                NemesisCore.ReadByIDTask.ParameterData_t p1
                    = new NemesisCore.ReadByIDTask.ParameterData_t();
                UInt32 tName = p.Key.ParameterNameTableName;
                UInt32 tOffset = p.Key.ParameterNameTableOffset;
                string pName = tName.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
                string pOffset = tOffset.ToString("X", System.Globalization.CultureInfo.InvariantCulture);

                while (pName.Length < 4)
                {
                    pName = "0" + pName;
                }
                while (pOffset.Length < 4)
                {
                    pOffset = "0" + pOffset;
                }
                // Example: name 0x1 and offset 0x200 give "0001" + "0200", which parses to
                // 0x00010200 = 66048.
                UInt32 pID = UInt32.Parse(pName + pOffset, NumberStyles.HexNumber
                    , CultureInfo.InvariantCulture);
                p1.paramID = pID;
                p1.value = p.Value;
                r.Add(p1);
            }
            return r;
        }
        private static Task BuildReadByAddressTask(Object o, Object s, int u, Nemesis.ManipulationType v)
        {
            ReadByAddrTask retVal = o as ReadByAddrTask;
            Nemesis.ReadByAddressTaskParameters param = s as Nemesis.ReadByAddressTaskParameters;
            // The data string is encoded with the platform's default encoding before the branch,
            // so a null DataArray throws on every path.
            byte[] data = Encoding.Default.GetBytes(param.DataArray);
            NemesisCore.Task.CommandErrorCode errorCode = (NemesisCore.Task.CommandErrorCode)param.ErrorCode;
            if (v == Nemesis.ManipulationType.Save)
            {
                // With a default error code the task gets the data bytes. Otherwise the error-code
                // constructor is used and the encoded data is not passed to it.
                if (errorCode == default(NemesisCore.Task.CommandErrorCode))
                {
                    retVal = new ReadByAddrTask(param.Address,data,param.RepeatCount, param.Delay, u);
                }
                else
                {
                    retVal = new ReadByAddrTask(param.Address, errorCode, param.RepeatCount, param.Delay, u);
                }
            }
            else if (v == Nemesis.ManipulationType.Modify)
            {
                // Modify sets the address, data and error code.
                retVal.Address = param.Address;
                // Unlike Save, Modify sets both the data and the error code together, whatever the
                // error code is.
                retVal.DataArray = data;
                retVal.ErrorCode = errorCode;
            }
            return retVal;
        }
    }
}
