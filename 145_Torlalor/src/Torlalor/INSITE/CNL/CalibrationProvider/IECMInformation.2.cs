/*
 * COM-visible description of one ECM, made of settable identifying properties, and identified to
 * COM by a fixed Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.CNL.CalibrationProvider;

[Guid("436D4006-8136-48AC-A5AF-A397B586BA3E")]
[ComVisible(true)]
public interface IECMInformation
{
    /// <summary>
    /// SourceAddress is the only integer property; all the others are strings.
    /// </summary>
    int SourceAddress { get; set; }

    string ProductId { get; set; }

    string PartNumber { get; set; }

    string ECMCode { get; set; }

    string SerialNumber { get; set; }

    string VIN { get; set; }
}
