/*
 * Holds the descriptive properties of one ECU behind IECUProperties as a mutable data object:
 * identity strings, version, source address, links to a parent and to child source addresses,
 * harness key data and state flags. Every property apart from Consumed reads and writes its
 * backing field directly, with no validation, so callers may set them in any order. A fresh
 * instance starts Consumed and in ECMState.Runtime, and every other field holds its type's default
 * until assigned.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using System.Collections.Generic;

namespace Torlalor.INSITE.Kernel.ECMServicesCommonTypesPreGTIS45;

public class ECUProperties : IECUProperties
{
    /// <summary>
    /// Kept as an int starting at 1, so a new instance reports Consumed as true. The Consumed
    /// property is the only code that reads or writes it.
    /// </summary>
    private int consumed = 1;

    private string productId;

    private string ecuId;

    private string ecmPhase;

    private string ecuName;

    private string ecmPartNumber;

    private double ecmVersion;

    private int sourceAddress;

    private RunLocation runLocation;

    private int ecmSerialNumber;

    private int detectType;

    private GTISLevel gtisLevel;

    private ECUHierarchy hierarchyState;

    private int harnessKeyStatus;

    /// <summary>
    /// Starts at Runtime, so an instance whose state is never set still reports ECMState.Runtime
    /// rather than the enum's default.
    /// </summary>
    private ECMState ecmState = ECMState.Runtime;

    private int harnessKeyECMInstance;

    private int parentSourceAddress;

    /// <summary>
    /// Null until ChildSourceAddressList is assigned, because nothing here creates the list.
    /// </summary>
    private List<int> childSourceAddressList;

    private bool errorCommunicating;

    private int currentSubnetSa;

    /// <summary>
    /// The getter treats any nonzero value as true, and the setter stores only 1 or 0. Setting true
    /// and reading back gives true; setting false gives false.
    /// </summary>
    public bool Consumed
    {
        get
        {
            return consumed != 0;
        }

        set
        {
            consumed = (value ? 1 : 0);
        }
    }

    public string ProductId
    {
        get
        {
            return productId;
        }

        set
        {
            productId = value;
        }
    }

    public double ECMVersion
    {
        get
        {
            return ecmVersion;
        }

        set
        {
            ecmVersion = value;
        }
    }

    public int SourceAddress
    {
        get
        {
            return sourceAddress;
        }

        set
        {
            sourceAddress = value;
        }
    }

    public RunLocation RunLocation
    {
        get
        {
            return runLocation;
        }

        set
        {
            runLocation = value;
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

    public GTISLevel GTISLevel
    {
        get
        {
            return gtisLevel;
        }

        set
        {
            gtisLevel = value;
        }
    }

    public ECUHierarchy HierarchyState
    {
        get
        {
            return hierarchyState;
        }

        set
        {
            hierarchyState = value;
        }
    }

    public string ECUId
    {
        get
        {
            return ecuId;
        }

        set
        {
            ecuId = value;
        }
    }

    public int HarnessKeyStatus
    {
        get
        {
            return harnessKeyStatus;
        }

        set
        {
            harnessKeyStatus = value;
        }
    }

    public int HarnessKeyECMInstance
    {
        get
        {
            return harnessKeyECMInstance;
        }

        set
        {
            harnessKeyECMInstance = value;
        }
    }

    public string ECMPhase
    {
        get
        {
            return ecmPhase;
        }

        set
        {
            ecmPhase = value;
        }
    }

    public string ECUName
    {
        get
        {
            return ecuName;
        }

        set
        {
            ecuName = value;
        }
    }

    public string ECMPartNumber
    {
        get
        {
            return ecmPartNumber;
        }

        set
        {
            ecmPartNumber = value;
        }
    }

    public int ECMSerialNumber
    {
        get
        {
            return ecmSerialNumber;
        }

        set
        {
            ecmSerialNumber = value;
        }
    }

    public ECMState ECMState
    {
        get
        {
            return ecmState;
        }

        set
        {
            ecmState = value;
        }
    }

    /// <summary>
    /// Not checked against SourceAddress or ChildSourceAddressList, so callers must keep these
    /// links consistent themselves.
    /// </summary>
    public int ParentSourceAddress
    {
        get
        {
            return parentSourceAddress;
        }

        set
        {
            parentSourceAddress = value;
        }
    }

    /// <summary>
    /// Hands out and keeps the list reference itself. Changes made through the returned list
    /// therefore show in this object and in any other holder of the same list.
    /// </summary>
    public List<int> ChildSourceAddressList
    {
        get
        {
            return childSourceAddressList;
        }

        set
        {
            childSourceAddressList = value;
        }
    }

    /// <summary>
    /// Leaves every field at its initializer or type default, and callers fill in the properties
    /// afterwards.
    /// </summary>
    public ECUProperties()
    {
    }

    /// <summary>
    /// This and the next two auto-properties start at false, false and null until assigned.
    /// </summary>
    public bool IPSMacro { get; set; }

    public bool QSKSpecial { get; set; }

    public string TorqueCurvesEcmConfiguration { get; set; }
}
