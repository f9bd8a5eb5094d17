namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    /// <summary>A helper of a data service that is told when the service's session ends.</summary>
    internal interface ISubject
    {
        void SessionClosed();
    }
}
