/*
 * Describes one ECM parameter behind IParameterProperties: its identifier, value type, definition
 * type, size, decimal count, precision, enumeration, unit family and unit, detection type, and
 * whether it can be written. Only the identifier is supplied at construction. Every other property
 * is a plain field read and written without checks, so an instance left untouched reports zeros,
 * false and the enum defaults. The static Default fields are never assigned here and therefore
 * read as 0.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

public class ParameterProperties : IParameterProperties
{
    /// <summary>
    /// This field and the four Default fields after it have no initializer and no static
    /// constructor sets them. Each therefore always reads as 0.
    /// </summary>
    public static readonly int DefaultDecimal;

    public static readonly int DefaultEnumerationId;

    public static readonly int DefaultUnitFamilyID;

    public static readonly int DefaultUnitID;

    public static readonly int DefaultPrecision;

    private ParameterValueType dataType;

    private int decimalValue;

    private int enumerationId;

    private int detectType;

    private int precision;

    private int size;

    private ParameterDefinitionType definitionType;

    private int parameterId;

    private int unitFamilyId;

    private int unitId;

    private bool isWritable;

    /// <summary>
    /// The identifier can still be replaced later through the ParameterId setter.
    /// </summary>
    public ParameterProperties(int parameterId)
    {
        this.parameterId = parameterId;
    }

    public ParameterValueType DataType
    {
        get
        {
            return dataType;
        }

        set
        {
            dataType = value;
        }
    }

    /// <summary>
    /// Backed by decimalValue. It stores whatever count is given, negatives included, since no
    /// range is enforced.
    /// </summary>
    public int Decimal
    {
        get
        {
            return decimalValue;
        }

        set
        {
            decimalValue = value;
        }
    }

    public int EnumerationId
    {
        get
        {
            return enumerationId;
        }

        set
        {
            enumerationId = value;
        }
    }

    public int DetectType
    {
        get
        {
            return detectType;
        }

        set
        {
            detectType = value;
        }
    }

    public int Precision
    {
        get
        {
            return precision;
        }

        set
        {
            precision = value;
        }
    }

    public int Size
    {
        get
        {
            return size;
        }

        set
        {
            size = value;
        }
    }

    public ParameterDefinitionType DefinitionType
    {
        get
        {
            return definitionType;
        }

        set
        {
            definitionType = value;
        }
    }

    public int ParameterId
    {
        get
        {
            return parameterId;
        }

        set
        {
            parameterId = value;
        }
    }

    public int UnitFamilyId
    {
        get
        {
            return unitFamilyId;
        }

        set
        {
            unitFamilyId = value;
        }
    }

    public int UnitId
    {
        get
        {
            return unitId;
        }

        set
        {
            unitId = value;
        }
    }

    /// <summary>
    /// Defaults to false, so a parameter counts as not writable until a caller sets this.
    /// </summary>
    public bool IsWritable
    {
        get
        {
            return isWritable;
        }

        set
        {
            isWritable = value;
        }
    }
}
