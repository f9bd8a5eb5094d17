namespace Torlalor.JALNOTEC.CNL.Events
{
    /// <summary>
    /// The INSITE event publisher, under the JALNOTEC name.
    /// </summary>
    public interface IEventPublisher : Torlalor.INSITE.CNL.Events.IEventPublisher
    {
    }
}
