using System;
using System.Collections.Generic;

namespace Nemesis
{
    /// <summary>
    /// Event handling base class.
    /// </summary>
    public abstract class BaseEventParameters
    {

    }


    /// <summary>
    /// Event handling class for reading data by address.
    /// </summary>
    public class ReadByAddressEventParameters : BaseEventParameters
    {
        private UInt32 _address;
        /// <summary>
        /// Address and its size in bytes are kept apart; nothing here checks that Address fits in
        /// AddressSize bytes, and a size of zero is accepted.
        /// </summary>
        private byte _addressSize;
        private UInt32 _length;
        /// <summary>
        /// LengthSize is stored separately from Length and is not checked against it.
        /// </summary>
        private byte _lengthSize;

        public UInt32 Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public byte AddressSize
        {
            get { return _addressSize; }
            set { _addressSize = value; }
        }

        public UInt32 Length
        {
            get { return _length; }
            set { _length = value; }
        }

        public byte LengthSize
        {
            get { return _lengthSize; }
            set { _lengthSize = value; }
        }

        public ReadByAddressEventParameters(UInt32 address, byte addressSize, UInt32 length, byte lengthSize)
        {
            _address = address;
            _addressSize = addressSize;
            _length = length;
            _lengthSize = lengthSize;
        }
    }


    /// <summary>
    /// Event handling class for reading by parameter ID,
    /// </summary>
    public class ReadByIDEventParameters : BaseEventParameters
    {
        /// <summary>
        /// The dictionary is stored by reference from the constructor, so edits made by the caller
        /// afterwards show up here.
        /// </summary>
        private Dictionary<uint, object> _paramList;

        public Dictionary<uint, object> ParamList
        {
            get { return _paramList; }
            set { _paramList = value; }
        }

        public ReadByIDEventParameters(Dictionary<uint, object> parametersList)
        {
            _paramList = parametersList;
        }
    }


    /// <summary>
    /// Event handling class for reading by parameter name.
    /// </summary>
    public class ReadByNameEventParameters : BaseEventParameters
    {
        /// <summary>
        /// Keys compare by reference, so adding two separate NameOffset objects with equal values
        /// gives two entries rather than a duplicate-key error.
        /// </summary>
        private Dictionary<NameOffset, object> _paramList;

        public Dictionary<NameOffset, object> ParameterList
        {
            get { return _paramList; }
            set { _paramList = value; }
        }

        public ReadByNameEventParameters(Dictionary<NameOffset, object> parametersList)
        {
            _paramList = parametersList;
        }
    }


    /// <summary>
    /// Represents an one parameter name table.
    /// </summary>
    public class NameOffset
    {
        /// <summary>
        /// NameOffset does not override Equals or GetHashCode, so as a dictionary key two instances
        /// with the same table name and offset are still different keys, and lookups need the same
        /// instance.
        /// </summary>
        private UInt32 _ParameterNameTableName, _ParameterNameTableOffset;

        public UInt32 ParameterNameTableName
        {
            get { return _ParameterNameTableName; }
            set { _ParameterNameTableName = value; }
        }

        public UInt32 ParameterNameTableOffset
        {
            get { return _ParameterNameTableOffset; }
            set { _ParameterNameTableOffset = value; }
        }
    }


    /// <summary>
    ///  Event handling class for reading parameter table address.
    /// </summary>
    public class ReadParameterAddressEventParameters : BaseEventParameters
    {
        private UInt32 _ParamID;

        public UInt32 ParamID
        {
            get { return _ParamID; }
            set { _ParamID = value; }
        }
        public ReadParameterAddressEventParameters(UInt32 parameterId)
        {
            _ParamID = parameterId;
        }
    }


    /// <summary>
    /// Both the service ID and the argument are stored without checks, so either may be null.
    /// </summary>
    public class ServiceEventParameters : BaseEventParameters
    {
        private string _serviceID;
        private string _argument;

        /// <summary>
        /// ID usluge.
        /// </summary>
        public string ServiceID
        {
            get { return _serviceID; }
            set { _serviceID = value; }
        }

        /// <summary>
        /// Opcioni argument za drugu uslugu.
        /// </summary>
        public string Argument
        {
            get { return _argument; }
            set { _argument = value; }
        }

        /// <summary>
        /// Initializes a new instance of the ServiceEventParameters class.
        /// </summary>
        /// <param name="serviceId">Id of service to start.</param>
        /// <param name="argument">Addiotional argument to pass to the service.</param>
        public ServiceEventParameters(string serviceId, string argument)
        {
            _serviceID = serviceId;
            _argument = argument;
        }
    }


    /// <summary>
    /// Event handling class for writing data by address.
    /// </summary>
    public class WriteByAddressEventParameters : BaseEventParameters
    {
        /// <summary>
        /// This class has no constructor of its own, so every field starts at zero or null until
        /// its property is set.
        /// </summary>
        private UInt32 _address;
        private byte _addressSize;
        /// <summary>
        /// Data is held as a string with no format check; a null or empty value is stored as given.
        /// </summary>
        private string _data;
        private byte _lengthSize;

        public UInt32 Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public byte AddressSize
        {
            get { return _addressSize; }
            set { _addressSize = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public byte LengthSize
        {
            get { return _lengthSize; }
            set { _lengthSize = value; }
        }
    }


    /// <summary>
    /// Event handling class for writing by parameter ID,
    /// </summary>
    public class WriteByIDEventParameters : BaseEventParameters
    {
        /// <summary>
        /// Values are strings here, while the read-by-ID list maps each ID to an object.
        /// </summary>
        private Dictionary<uint, string> _paramList;

        public Dictionary<uint, string> ParamList
        {
            get { return _paramList; }
            set { _paramList = value; }
        }

        public WriteByIDEventParameters(Dictionary<uint, string> parameterList)
        {
            _paramList = parameterList;
        }
    }


    /// <summary>
    /// Event handling class for writing by parameter name.
    /// </summary>
    public class WriteByNameEventParameters : BaseEventParameters
    {
        /// <summary>
        /// Keys compare by reference, as in ReadByNameEventParameters, so equal name and offset
        /// values in separate objects remain separate entries.
        /// </summary>
        private Dictionary<NameOffset, string> _paramList;

        public Dictionary<NameOffset, string> ParameterList
        {
            get { return _paramList; }
            set { _paramList = value; }
        }

        public WriteByNameEventParameters(Dictionary<NameOffset, string> parameterList)
        {
            _paramList = parameterList;
        }
    }
}
