/*
 * Defines a COM dispatch callback for image-processing progress, plus the status and section enums
 * it passes with a completion percentage.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlalor.INSITE.Kernel.ECMServicesAPI
{
    [ComVisible(true)]
    [Guid("AB5452B0-79D4-4A62-B54F-1C81B8380973")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IImageEvents
    {
        void OnImageProcess(ImageProcessStatus status, int percentComplete, ImageSectionInProcess sectionInProcess);
    }

    [ComVisible(true)]
    [Guid("F140D577-3A93-4F02-BF4F-D39498B611C8")]
    public enum ImageProcessStatus
    {
        /// <summary>
        /// Starts at 1, so the later members run 2 through 5 and a zero status matches no member.
        /// </summary>
        InProgress = 1,
        Succeeded,
        Failed,
        Complete,
        DataGroupCreated,
    }

    [ComVisible(true)]
    [Guid("E37F449A-5D49-45B1-8FB9-DEE83EBF77F0")]
    public enum ImageSectionInProcess
    {
        /// <summary>
        /// Not numbered explicitly, so Header is 0 and the list counts up to SupportedDataGroups at
        /// 7.
        /// </summary>
        Header,
        Parameters,
        Arrays,
        SpecialData,
        FileSave,
        Canceled,
        CompleteImage,
        SupportedDataGroups,
    }
}
