/*
 * Initializes from a kernel and shell; also closes add-ins and disconnects production.
 */
namespace Torlalor.INSITE.SNAPLDR
{
    public interface ISNAPLDRModel
    {
        void Initialize(object kernel, object shell);

        void closeALLAddin();

        void DisconnectProductionConnection();
    }
}
