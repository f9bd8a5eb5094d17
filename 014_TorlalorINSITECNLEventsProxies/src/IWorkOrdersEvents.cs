namespace Torlalor.INSITE.CNL.Events.Proxies
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using Torlalor.INSITE.CNL.Common;

    #region ImageCreatedEventArgs

    /// <summary>
    /// Defines the content of the WorkOrders add image event arguments.
    /// </summary>
    [Guid("FDA3123C-ABFD-4C60-9DD5-404F3A4888F8")]
    public sealed class ImageCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageCreatedEventArgs"/> class.
        /// </summary>
        /// <param name="connectionId">
        /// The Identifier of the connection.
        /// </param>
        /// <param name="imageName">
        /// The Name of the image.
        /// </param>
        public ImageCreatedEventArgs(string connectionId, string imageName)
        {
            //// save the input
            this.connectionId = connectionId;
            // The same argument type serves both ImageCreated and ImageCreationCancelled, so a
            // handler cannot tell which of the two happened from the arguments alone and must rely
            // on which event it subscribed to.
            this.imageName = imageName;
        }

        /// <summary>
        /// Gets the identifier of the connection.
        /// </summary>
        public string ConnectionId
        {
            // Neither value is validated; a null or empty connection identifier from COM reaches
            // handlers unchanged.
            get { return this.connectionId; }
        }

        /// <summary>
        /// Gets the name of the image.
        /// </summary>
        public string ImageName
        {
            // Holds one image name, unlike ImageDeletedEventArgs, which carries an array because a
            // single delete call may cover several images.
            get { return this.imageName; }
        }

        /// <summary>
        /// Identifies the ConnectionId parameter identifier.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Identifies the ImageName parameter identifier.
        /// </summary>
        private string imageName;
    }

    #endregion

    #region ImageDeletedEventArgs

    /// <summary>
    /// Defines the content of the WorkOrders deleted image event arguments.
    /// </summary>
    [Guid("E2374BF0-444F-4ABC-9FD9-8659801757D0")]
    public sealed class ImageDeletedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDeletedEventArgs"/> class.
        /// </summary>
        /// <param name="connectionId">
        /// The Identifier of the connection.
        /// </param>
        /// <param name="imageName">
        /// The name of the image to be deleted.
        /// </param>
        public ImageDeletedEventArgs(string connectionId, string[] imageName)
        {
            //// save the input
            this.connectionId = connectionId;
            // The array reference is stored as received, not copied, so every handler shares the
            // same array, and a handler that changes an element changes it for handlers that run
            // later.
            this.imageName = imageName;
        }

        /// <summary>
        /// Gets the identifier of the connection.
        /// </summary>
        public string ConnectionId
        {
            // The connection identifier is passed through unchanged and may be null or empty.
            get { return this.connectionId; }
        }

        /// <summary>
        /// Gets the name of the image to be deleted.
        /// </summary>
        public string[] ImageName
        {
            // May be null or an empty array when the COM caller sends no names; handlers must
            // check both before iterating over the names.
            get { return this.imageName; }
        }

        /// <summary>
        /// Identifies the ConnectionId parameter identifier.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Identifies the ImageName parameter identifier.
        /// </summary>
        private string[] imageName;
    }

    #endregion

    #region IWorkOrdersEvents implementation

    /// <summary>
    /// Defines the content of the IWorkOrdersEvents interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Guid("BDFEB749-E730-404B-8876-E04CD18AA326")]
    [SuppressMessage("Microsoft.Design", "CA1060:MovePInvokesToNativeMethodsClass", Justification = "PInvokes are found only in this class. We do not need impacting all classes by a packed set of PInvokes.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "This naming convention is required to allow use in Jscript.")]
    public sealed class WorkOrdersEventsProxy : IWorkOrdersEventsProxy
    {
        #region IWorkOrdersEvents Members

        /// <summary>
        /// Event raised when an image is added during creation.
        /// </summary>
        public event System.EventHandler<ImageCreatedEventArgs> ImageCreatedEvent;

        /// <summary>
        /// Event raised when the creation of an image is cancelled.
        /// </summary>
        public event System.EventHandler<ImageCreatedEventArgs> ImageCreationCancelledEvent;

        /// <summary>
        /// Event raised when an image is about to be deleted.
        /// </summary>        
        public event System.EventHandler<ImageDeletedEventArgs> ImageDeletedEvent;

        /// <summary>
        /// Method called when the add image event occurs.
        /// </summary>
        /// <param name="connectionId">The Identifier of the connection.</param>
        /// <param name="imageName">The name of the image.</param>
        [DispId(1)]
        public void ImageCreated(string connectionId, string imageName)
        {
            //// invoke the event with the image details
            this.OnImageCreatedEvent(new ImageCreatedEventArgs(connectionId, imageName));
        }

        /// <summary>
        /// Method called when the cancel image event occurs.
        /// </summary>
        /// <param name="connectionId">The Identifier of the connection.</param>
        /// <param name="imageName">The name of the image.</param>
        [DispId(2)]
        public void ImageCreationCancelled(string connectionId, string imageName)
        {
            //// invoke the event with the image details
            this.OnImageCreationCancelledEvent(new ImageCreatedEventArgs(connectionId, imageName));
        }

        /// <summary>
        /// Method called when the delete image event occurs.
        /// </summary>
        /// <param name="connectionId">The Identifier of the connection.</param>
        /// <param name="imageName">The name of the image.</param>
        [DispId(3)]
        public void ImageDeleted(string connectionId, string[] imageName)
        {
            //// invoke the event with the image details
            this.OnImageDeletedEvent(new ImageDeletedEventArgs(connectionId, imageName));
        }

        /// <summary>
        /// Method called when the Database extraction Completed 
        /// </summary>
        [DispId(4)]
        public void DisplayPDExtractionDlg()
        {
            //// obsolete event
        }
        #endregion

        /// <summary>
        /// Invokes the ImageCreatedEvent event.
        /// </summary>
        /// <param name="args">The event arguments to be passed.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnImageCreatedEvent(ImageCreatedEventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ImageCreatedEvent != null)
            {
                //// call the event
                this.ImageCreatedEvent(this, args);
            }
        }

        /// <summary>
        /// Invokes the ImageCreationCancelledEvent event.
        /// </summary>
        /// <param name="args">The event arguments to be passed.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnImageCreationCancelledEvent(ImageCreatedEventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ImageCreationCancelledEvent != null)
            {
                //// call the event
                this.ImageCreationCancelledEvent(this, args);
            }
        }

        /// <summary>
        /// Invokes the ImageDeletedEvent.
        /// </summary>
        /// <param name="args">The event parameters to be passed.</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method delagtes the calling of another method.")]
        private void OnImageDeletedEvent(ImageDeletedEventArgs args)
        {
            // invoke the event if we have anything to call
            if (this.ImageDeletedEvent != null)
            {
                //// call the event
                this.ImageDeletedEvent(this, args);
            }
        }
    }

    #endregion
}
