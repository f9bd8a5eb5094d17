namespace Torlalor.INSITE.CNL.AddInFramework
{
    using System;

    /// <summary>
    /// The core of an add-in: its component registration with the host and the common services it
    /// gets through ServiceProvider.
    /// </summary>
    public class AddInBase
    {
        private readonly AddInServiceProvider serviceProvider = new AddInServiceProvider();

        public AddInServiceProvider ServiceProvider
        {
            get { return this.serviceProvider; }
        }

        /// <summary>
        /// The add-in's component id (its class's CLSID), set by InitComponent.
        /// </summary>
        public Guid ComponentId { get; private set; }

        /// <summary>
        /// The cookie under which the host keeps the kernel for the add-in, set by InitComponent.
        /// </summary>
        public int GITCookie { get; private set; }

        /// <summary>
        /// Registers the add-in component with the id the host knows it by and the host's kernel cookie.
        /// </summary>
        public void InitComponent(Guid componentId, int gitCookie)
        {
            if (componentId == Guid.Empty)
            {
                throw new ArgumentException("An add-in component needs its CLSID.", "componentId");
            }

            this.ComponentId = componentId;
            this.GITCookie = gitCookie;
        }
    }
}
