/*
 * Displays the key-off engine message through the shell's message box, titled with the localized
 * feature name.
 */
using System.Diagnostics.CodeAnalysis;

using Torlalor.INSITE.CNL.Factory;
using Torlalor.INSITE.CNL.Help;

namespace Torlalor.INSITE.FuelInjectorReset
{
    public partial class FuelInjectorResetLogic
    {
        public void ShowKeyOffMessage()
        {
            // Only the title goes through GetResourceString; the message argument is passed as it
            // stands.
            ECMObject.Shell.MessageBox(0, 
                                       0, 
                                       ResourceHelpInfor.Message_KeyOffEngine, 
                                       ECMObject.Shell.GetResourceString(ResourceHelpInfor.FuelInjectorResetName), 
                                       FuelInjectorResetConstants.KeyMessageTime);
        }
    }
}
