namespace Torlalor.JALNOTEC.CNL.Common
{
    /// <summary>
    /// The INSITE connection-lost events proxy, under the JALNOTEC name.
    /// </summary>
    public interface IConnectionLostEventsProxy : Torlalor.INSITE.CNL.Common.IConnectionLostEventsProxy
    {
    }
}
