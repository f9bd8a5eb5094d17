/*
 * Lists thirteen internal request kinds; values run from zero in declaration order, so reordering
 * members changes their numeric values.
 */
namespace Torlalor.INSITE.Kernel.CommunicationServices
{
    enum RequestType
    {
        SingleRead,
        SingleWrite,
        ExecuteOperation,
        MultipleRead,
        MultipleWrite,
        ArrayRead,
        FieldWriteRequest,
        WriteArray,
        DataPlateRead,
        ZAxisParameterRead,
        DM30MessageRead,
        SubSystemComponentIdRead,
        DeviceDiscovery
    }
}
