using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Torlalor.JALNOTEC.CNL.SpecialFeatures
{
    /// <summary>
    /// The JALNOTEC feature page: the INSITE page, whose help shows the topic the page names.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [System.ComponentModel.DesignerCategory("Form")]
    public class ECMPropertyPage : Torlalor.INSITE.CNL.SpecialFeatures.ECMPropertyPage
    {
        private string helpContextID;

        public ECMPropertyPage()
        {
        }

        /// <summary>
        /// Names the help topic (an htm page) DisplayHelp shows.
        /// </summary>
        protected void SetHelpContextID(string helpContextID)
        {
            this.helpContextID = helpContextID;
        }

        protected override void DisplayHelp()
        {
            if (!string.IsNullOrEmpty(helpContextID))
            {
                System.Windows.Forms.Help.ShowHelp(this, helpContextID);
            }
        }
    }
}
