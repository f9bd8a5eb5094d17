using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45
{
    internal partial class Connection
    {
        /// <summary>
        /// Sets up a J1939 pass-through connection: its type and the reader-writer that its reads
        /// and writes go through.
        /// </summary>
        private void AddJ1939PassThru(IConnectionConfiguration connectionConfiguration)
        {
            _ConnectionType = connectionConfiguration.ConnectionType;
            _readerWriter = new ReaderWriter(_Id);
        }
    }
}
