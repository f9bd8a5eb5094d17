using Torlalor.INSITE.Kernel.ECMServicesAPI;
using Torlalor.INSITE.PrelubeControl;
using Torlalor.JALNOTEC.CNL.Navigator.Features;

namespace Torlalor.JALNOTEC.PrelubeControl
{
    /// <summary>
    /// The presenter's other half: its shared context, the model it makes without a host, and the
    /// start and end of its communication with the ECM.
    /// </summary>
    public partial class FeaturePresenter
    {
        /// <summary>
        /// What the presenter shares with the prelube's other classes.
        /// </summary>
        internal static class Helper
        {
            /// <summary>
            /// The base name of the prelube's resources.
            /// </summary>
            public const string ResourceName = "Torlalor.JALNOTEC.PrelubeControl.FeatureResources";

            private static readonly FeatureContext context = new FeatureContext();

            /// <summary>
            /// The open prelube's texts, kernel connection and kernel.
            /// </summary>
            public static FeatureContext Context
            {
                get { return context; }
            }

            public static string GetString(FeatureStrings.StringId id)
            {
                return FeatureStrings.GetString(id);
            }
        }

        /// <summary>
        /// A model of the presenter's own, when no host gave one.
        /// </summary>
        private FeatureModel CreateModel()
        {
            return new FeatureModel();
        }

        /// <summary>
        /// Starts communicating with the target (a kernel connection): true when it is connected.
        /// The connection's type is kept, so StopFeature stops the model on the same kind of
        /// connection.
        /// </summary>
        private bool StartCommunication(object target)
        {
            IConnection connection = target as IConnection;
            if (connection == null || !connection.IsConnected)
            {
                return false;
            }
            this.connectionType = Helper.Context.Connection.ConnectionType;
            return true;
        }

        /// <summary>
        /// Ends the communication: the model stops following the ECM.
        /// </summary>
        private void StopCommunication()
        {
            StopUpdates();
            this.connectionType = default(ECMSERVICESAPILib.ConnectionTypesEnum);
        }
    }
}
