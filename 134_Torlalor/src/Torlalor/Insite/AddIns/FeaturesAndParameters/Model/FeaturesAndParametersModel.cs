using System.Globalization;
using System.Runtime.InteropServices;
using Torlalor.INSITE.CNL.Security;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel;

namespace Torlalor.Insite.AddIns.FeaturesAndParameters.Model
{
    /// <summary>
    /// The page's helper: hands the features-and-parameters model (FnPModel, with the tool
    /// security of "FNP") the shell's kernel and the connection, and gives the model to the page.
    /// </summary>
    [Guid("0134F9A2-5C1D-4E7B-9A34-013400000001")]
    [ComVisible(true)]
    [ProgId("Torlalor.FeaturesAndParametersModel.1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class FeaturesAndParametersModel : ECMPropertyPageHelper, IKernel
    {
        private IFnPModel model;

        /// <summary>
        /// The features-and-parameters model, initialized on the kernel; null before Init.
        /// </summary>
        public IFnPModel FnPModel
        {
            get { return model; }
        }

        /// <summary>
        /// The connection whose ECM the model reads and writes.
        /// </summary>
        public string Connection
        {
            get { return ConnectionId.ToString(CultureInfo.InvariantCulture); }
        }

        protected override void Init(string regKeyPath)
        {
            ToolSecurity toolSecurity = ToolSecurity.GetInstance("FNP");
            // The shell's kernel tells the user's tool level, where it has one.
            if (ECMServices is ToolSecurityServicesAPILib.IToolLevelRegistration registration)
            {
                toolSecurity.ToolLevelChanged(registration.GetCurrentToolLevel());
            }
            model = new FnPModel(toolSecurity);
            model.Initialize(this, null);
        }

        protected override void UnLoad()
        {
            if (model != null)
            {
                model.ClearDataOM();
            }
        }

        #region IKernel

        /// <summary>
        /// The model's data object model asks the kernel for its ECM services.
        /// </summary>
        object IKernel.GetAutomationService(AutomationServices service)
        {
            return service == AutomationServices.ecmServices ? ECMServices : null;
        }

        void IKernel.LoadAutomationServices(AutomationServices service, object configuration)
        {
        }

        #endregion
    }
}
