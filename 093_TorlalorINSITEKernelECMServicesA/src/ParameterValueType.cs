using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    /// <summary>Provides identifiers for defining the type of data contained in a parameter.
    /// The type of data contained in a parameter.
    /// Array: 0 - Array [Decimal]
    /// Block: 1 - Array [Integer]
    /// Enumeration: 2 - Enumeration
    /// Decimal: 3 - Decimal
    /// Integer: 4 - Integer
    /// String: 5 - String
    /// Structure: 6 - Structural Array [Entry Classes]
    /// DateTime: 7 - DateTime
    /// Dynamic: 8 - [Vehicle Datalink, General Monitoring Entries]
    /// Z-Axis: 9 - [Height Chart, Torque Chart]
    /// Unknown: -1 - None of the above types matched the parameter's type.
    /// </summary>    
     [Guid("E109CDBF-905F-41D1-B71A-9E4096FECDC2")]
    [ComVisible(true)]     
    public enum ParameterValueType
    {
        /// <summary>
        /// None of the available parameter types (listed below are a match).
        /// </summary>
        Unknown = -1,	
        /// <summary>
        /// Identifies Parameters that contain data of Array Type. The arrays contain one or more columns of 8, 16 or 24-bit decimal values.
        /// </summary>
        Array = 0,				
        /// <summary>
        /// Identifies Parameters that contain data of Block Type. The are arrays of unhandled numeric types (such as, 32-bit integers).
        /// </summary>
        Block = 1,				
        /// <summary>
        /// Identifies parameters that are enumeration types. These parameters contain setting defined in the INSITE enumeration database.
        /// </summary>
        Enumeration = 2,		
        /// <summary>
        /// Identifies parameters that contain data of Decimal Type. Get or set the parameter's value as a Decimal.
        /// </summary>
        Decimal = 3,			
        /// <summary>
        /// Identifies parameters that contain data of Integer Type. Get or set the parameter's value as an int (32-bit integer).
        /// </summary>
        Integer = 4,			
        /// <summary>
        /// Identifies parameters that contain data of String Type. Get the parameter's value as a String.
        /// </summary>
        String  = 5,			
        /// <summary>
        /// Identifies parameters that contain data of Structural Array Type. Structure Arrays are arrays of 2 or more columns whose values are associated together.
        /// </summary>
        Structure = 6,			
        /// <summary>
        /// Identifies parameters that contain data of DateTime Type.
        /// </summary>
        DateTime = 7,			
        /// <summary>
        /// Identifies parameters that contain data of Dynamic Type. These are parameters defined by their changing characteristics.
        /// </summary>
        Dynamic = 8,	
        /// <summary>
        /// Identifies the Z-Axis Parameters. The are arrays of multiple dimensions with 3rd dimension unhandled numeric types (such as, 32-bit integers).
        /// </summary>
        Z_Axis = 9,
        /// <summary>
        /// An unsigned 32-bit integer value of a configuration (PCFG) parameter.
        /// </summary>
        UInt32 = 10,
        /// <summary>
        /// An application or trip-interval parameter of the metadata.
        /// </summary>
        Application = 11,
        /// <summary>
        /// A value of a numeric unit family, shown in the current unit.
        /// </summary>
        Numeric = 12,
        /// <summary>
        /// A numeric value shown as a state of an enumeration.
        /// </summary>
        NumericState = 13
    }
}
