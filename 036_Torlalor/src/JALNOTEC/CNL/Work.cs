namespace Torlalor.JALNOTEC.CNL.Work
{
    /// <summary>
    /// A value a feature shows while it works.
    /// </summary>
    public interface IActiveValue
    {
        object Value { get; }
    }
}
