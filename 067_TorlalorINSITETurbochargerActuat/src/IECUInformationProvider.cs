namespace Torlalor.INSITE.CNL.Reflasher
{
    /// <summary>
    /// Gives a feature the information of the ECU it works on. The feature's presenter takes it
    /// through InitializeECUInformationProvider; the code calls none of its members.
    /// </summary>
    public interface IECUInformationProvider
    {
    }
}
