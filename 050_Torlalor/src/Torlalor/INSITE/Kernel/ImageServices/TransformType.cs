/*
 * Defines an internal enum with two values, DisplayFormat and CSV, usable only within this
 * assembly.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.Kernel.MetadataServices;
using Torlalor.INSITE.Kernel.CommunicationServices;
using System.Xml.Serialization;
using Torlalor.INSITE.Kernel.DataServices;
using Torlalor.INSITE.MessageLogger;
using Microsoft.CSharp.RuntimeBinder;
using VersionServiceLib;
using System.Linq.Expressions;

namespace Torlalor.INSITE.Kernel.ImageServices
{
    internal enum TransformType
    {
        /// <summary>
        /// Without explicit values, DisplayFormat is 0 and CSV is 1, so reordering members changes
        /// their numbers.
        /// </summary>
        DisplayFormat,
        CSV
    }
}
