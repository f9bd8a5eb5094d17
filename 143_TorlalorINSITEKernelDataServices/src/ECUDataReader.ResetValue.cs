/*
 * Keeps one ECU id for the reader, read and written as given, and passes the rest of its
 * construction to the base reader.
 */
using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.JALNOTEC.Kernel.CommunicationServicesPreGTIS45;

namespace Torlalor.INSITE.Kernel.DataServicesPreGTIS45
{
    internal partial class ECUDataReader
    {
        /// <summary>The ECU id the service was last pointed at; -1 until then.</summary>
        private int _resetValue = -1;

        public ECUDataReader(IConnection connection, IReader reader, DependencyEvaluator dependencyEvaluator, ParameterFactory paramFactory)
            : base(connection, reader, dependencyEvaluator, paramFactory)
        {
        }

        public int ReadResetValue()
        {
            return _resetValue;
        }

        /// <summary>
        /// No range check: any value, -1 included, is stored.
        /// </summary>
        public void WriteResetValue(int value)
        {
            _resetValue = value;
        }
    }
}
