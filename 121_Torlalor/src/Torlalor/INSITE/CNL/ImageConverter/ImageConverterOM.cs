/*
 * Defines a tree of plain data holders for operations, devices, logs and images; each class only
 * stores what callers assign and does no checking or conversion. Operations, OtherDevices,
 * Parameters, OBDLogs and OutputArguments each wrap exactly one list, and Operation ties an ID to
 * its input and output arguments. Lists typed as BaseParameter can hold either a Parameter leaf,
 * which carries a string value and unit, or a Structure, which groups child fields through
 * FieldParameters. No constructor fills any field, so every list and reference starts null and
 * must be assigned before use.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Torlalor.INSITE.CNL.ImageConverter
{
    /// <summary>
    /// Holds a single ImageInfo; Image returns null until its setter has been called.
    /// </summary>
    public class JsonImage
    {
        private ImageInfo imageField;
        public JsonImage()
        {
        }
        public ImageInfo Image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }
    }
    /// <summary>
    /// Collects log entries as BaseParameter items, so one list may mix Parameter values and
    /// Structure groups.
    /// </summary>
    public class OBDLogs
    {
        private List<BaseParameter> parameterField;
        /// <summary>
        /// The setter stores the caller's list reference without copying its items, so later
        /// changes to that list are seen here too.
        /// </summary>
        public List<BaseParameter> Parameter
        {
            get
            {
                return this.parameterField;
            }
            set
            {
                this.parameterField = value;
            }
        }
        public OBDLogs()
        {
        }
    }
    /// <summary>
    /// Pairs an ID with its input and output arguments; the ID is a free-form string, and nothing
    /// here checks that IDs are unique within an Operations list.
    /// </summary>
    public class Operation
    {
        private string idField;
        private InputArguments inputArgumentsField;
        private OutputArguments outputArgumentsField;
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        public InputArguments InputArguments
        {
            get
            {
                return this.inputArgumentsField;
            }
            set
            {
                this.inputArgumentsField = value;
            }
        }
        public OutputArguments OutputArguments
        {
            get
            {
                return this.outputArgumentsField;
            }
            set
            {
                this.outputArgumentsField = value;
            }
        }
        public Operation()
        {
        }
    }
    
    /// <summary>
    /// Adding to Operation on a freshly built instance throws NullReferenceException, because the
    /// list is never created in this class.
    /// </summary>
    public class Operations
    {
        private List<Operation> operationField;
        public List<Operation> Operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
        public Operations()
        {
        }
    }
    /// <summary>
    /// Describes one extra device by its source address and module type, both kept as raw strings,
    /// plus its own parameter list.
    /// </summary>
    public class OtherDevice
    {
        private string sourceAddressField;
        private string modTypeField;
        private List<BaseParameter> parametersField;
        public string SourceAddress
        {
            get
            {
                return this.sourceAddressField;
            }
            set
            {
                this.sourceAddressField = value;
            }
        }
        public string ModType
        {
            get
            {
                return this.modTypeField;
            }
            set
            {
                this.modTypeField = value;
            }
        }
        public List<BaseParameter> Parameters
        {
            get
            {
                return this.parametersField;
            }
            set
            {
                this.parametersField = value;
            }
        }
        public OtherDevice()
        {
        }
    }

    public class OtherDevices
    {
        private List<OtherDevice> otherDeviceField;
        public List<OtherDevice> OtherDevice
        {
            get
            {
                return this.otherDeviceField;
            }
            set
            {
                this.otherDeviceField = value;
            }
        }
        public OtherDevices()
        {
        }
    }
    /// <summary>
    /// Holds an operation's results in the same BaseParameter list shape used by the other
    /// containers, so code that reads parameters can treat inputs, outputs and logs alike.
    /// </summary>
    public class OutputArguments
    {
        private List<BaseParameter> parameterField;
        public List<BaseParameter> Parameter
        {
            get
            {
                return this.parameterField;
            }
            set
            {
                this.parameterField = value;
            }
        }
        public OutputArguments()
        {
        }
    }
    /// <summary>
    /// Leaf parameter that overrides Type, Id and Name from BaseParameter with plain backing fields
    /// and adds Value and Unit.
    /// </summary>
    public class Parameter : BaseParameter
    {
        private string typeField;
        private string idField;
        private string nameField;
        private string valueField;
        private string unitField;
        public Parameter()
        {
        }
        public override string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        public override string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        public override string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        /// <summary>
        /// Kept as text, so a reading of 12.5 volts is stored as the strings "12.5" and "V" in
        /// Value and Unit; any parsing is left to the code that reads it.
        /// </summary>
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
        public string Unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }
    }
    /// <summary>
    /// Generic wrapper whose list accepts both Parameter and Structure items, because its element
    /// type is BaseParameter.
    /// </summary>
    public class Parameters
    {
        private List<BaseParameter> parameterField;
        public List<BaseParameter> Parameter
        {
            get
            {
                return this.parameterField;
            }
            set
            {
                this.parameterField = value;
            }
        }
        public Parameters()
        {
        }
    }
    /// <summary>
    /// Group parameter with the same Type, Id and Name overrides as Parameter, but it holds child
    /// fields in FieldParameters in place of a value and unit.
    /// </summary>
    public class Structure : BaseParameter
    {
        private string typeField;
        private string idField;
        private string nameField;
        private FieldParameters fieldParametersField;
        public Structure()
        {
        }
        public override string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }
        public override string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
        public override string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        /// <summary>
        /// Null until assigned, so code walking a Structure should check this before reading its
        /// fields.
        /// </summary>
        public FieldParameters FieldParameters
        {
            get
            {
                return this.fieldParametersField;
            }
            set
            {
                this.fieldParametersField = value;
            }
        }
    }
}
