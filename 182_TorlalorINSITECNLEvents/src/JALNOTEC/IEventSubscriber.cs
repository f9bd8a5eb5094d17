namespace Torlalor.JALNOTEC.CNL.Events
{
    /// <summary>
    /// The INSITE event subscriber, under the JALNOTEC name.
    /// </summary>
    public interface IEventSubscriber : Torlalor.INSITE.CNL.Events.IEventSubscriber
    {
    }
}
