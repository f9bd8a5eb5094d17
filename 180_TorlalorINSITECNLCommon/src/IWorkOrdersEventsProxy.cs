namespace Torlalor.INSITE.CNL.Common
{
    using System;
    using Torlalor.INSITE.CNL.Events.Proxies;

    /// <summary>
    /// A sink of the work orders' image events that raises them again as .NET events.
    /// </summary>
    public interface IWorkOrdersEventsProxy
    {
        event EventHandler<ImageCreatedEventArgs> ImageCreatedEvent;

        event EventHandler<ImageCreatedEventArgs> ImageCreationCancelledEvent;

        event EventHandler<ImageDeletedEventArgs> ImageDeletedEvent;

        void ImageCreated(string connectionId, string imageName);

        void ImageCreationCancelled(string connectionId, string imageName);

        void ImageDeleted(string connectionId, string[] imageName);

        void DisplayPDExtractionDlg();
    }
}
