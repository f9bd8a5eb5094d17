using System;
using System.Linq;

using Torlalor.INSITE.Kernel.ECMServicesCommonTypes;
using Torlalor.INSITE.MessageLogger;

namespace Torlalor.INSITE.Kernel.CommunicationServices.RequestTypes
{
    /// <summary>
    /// Writes one element of an array. When read-after-write is enabled, it reads the element back
    /// and compares it to the value written.
    /// </summary>
    internal class ArrayWriteRequest : Request
    {
        public ArrayWriteRequest(Object array, Object value, int connectionId, int sourceAddress,
                                 Protocol protocol, int index)
            : base(connectionId, sourceAddress, protocol)
        {
            _Array = array;
            _Value = value;
            _Index = index;
        }

        public override RequestType RequestType
        {
            get { return RequestType.WriteArray; }
        }

        public object Parameter
        {
            get { return _Array; }
        }

        public object Value
        {
            get { return _Value; }
        }

        public int Index
        {
            get { return _Index; }
        }

        
        public override RequestProcessingResult Process(CommunicationImplementor commImplementor)
        {
            RequestProcessingResult returnValue;

            try
            {
                if (InstanceContext.Instance.UserPreferences.EnableReadAfterWrite==true)
                {
                    //We need to write, read it back, compare it, and if it does not compare try again.
                    int maxWriteReadAttempts = InstanceContext.Instance.UserPreferences.ReadAfterWriteAttempts;
                    int attempts = 0;

                    // Each try writes, reads back and compares. With ReadAfterWriteAttempts at 3,
                    // the third mismatch fails the request. A setting of 0 or 1 fails on the first
                    // mismatch.
                    while(true)
                    {
                        commImplementor.SetArrayValueByIndex(ConnectionId, SourceAddress, Protocol, _Array, _Value, _Index);

                        // The array is read back whole; its element at _Index is compared.
                        IParameterValue readBack = commImplementor.GetArrayValue(ConnectionId, SourceAddress, Protocol, Convert.ToInt32(_Array));
                        
                        //Compare them
                        if(string.Compare(readBack.ValueAsCollection<string>().ElementAt(_Index),_Value.ToString())!=0)
                        {
                            //Not the same
                            if(attempts + 1 >= maxWriteReadAttempts)
                            {
                                MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ArrayWriteRequest02 + " " + ResourceStrings.ArrayWriteRequest04,
                                             _Index, attempts + 1), MessageType.ERR);

                                return new RequestProcessingResult(this, false);
                            }
                            attempts++;

                            MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ArrayWriteRequest02+" "+ ResourceStrings.ArrayWriteRequest03,
                                                                           _Index, attempts),MessageType.WRN);
                            continue;
                        }
                            
                        //They are the same,log it and return. 
                        MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ArrayWriteRequest02 + " " + ResourceStrings.ReadBackMatchesOnTryN, 
                                                        _Index,attempts));
                        break;
                    }
                }
                else
                {
                    MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ArrayWriteRequest02, _Index));
                    commImplementor.SetArrayValueByIndex(ConnectionId, SourceAddress, Protocol, _Array, _Value, _Index);
                }

                //trigger a re-read of the entire array, just to make sure we have the full set
                object arrayObject = _Array;
                commImplementor.GetArrayValue(ConnectionId, SourceAddress, Protocol, Convert.ToInt32(arrayObject));

                returnValue = new RequestProcessingResult(this, true);
            }
            catch (Exception ex)
            {
                returnValue = new RequestProcessingResult(this, false, ex);

                // we failed to write the array entry, do a full read to make sure we don't miss any new info
                try
                {
                    IParameterValue arrayDescriptor;
                    // Re-reading after a failure refreshes the array. If that read also fails,
                    // only the fallback message is logged, and returnValue still holds the
                    // original exception.
                    arrayDescriptor = commImplementor.GetArrayValue(ConnectionId, SourceAddress, Protocol, Convert.ToInt32(_Array));

                    MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.ArrayWriteRequest02, _Index));
                    MessageLog.Instance.WriteMessage(ExceptionFormatter.FormatString(ResourceStrings.ArrayWriteRequest05, ex), MessageType.ERR);
                }
                catch (Exception)
                {
                    MessageLog.Instance.WriteMessage(string.Format(ResourceStrings.UnableToWriteArrayValue, _Index), MessageType.ERR);
                }
            }

            return returnValue;
        }

        private readonly object _Array;
        private readonly object _Value;
        private readonly int _Index;
    }
}
