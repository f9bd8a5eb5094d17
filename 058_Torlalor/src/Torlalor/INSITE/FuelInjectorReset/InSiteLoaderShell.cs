using System;
using System.Globalization;
using System.Windows.Forms;
using Torlalor.INSITE.CNL.SpecialFeatures;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.FuelInjectorReset
{
    /// <summary>
    /// The shell as a feature sees it through its ECM.
    /// </summary>
    public interface IInSiteLoaderShell2
    {
        /// <summary>
        /// Tells the user something; the answer is a DialogResult value.
        /// </summary>
        int MessageBox(int owner, int style, string text, string caption, int timeout);

        /// <summary>
        /// The text of one of the shell's resources; the name itself when it has none of that name.
        /// </summary>
        string GetResourceString(string name);

        IDataService GetECMDataService();

        DataBrokerChannelInfo GetDataBrokerChannelInfo();
    }

    /// <summary>
    /// Masks a channel by its position number or by its address.
    /// </summary>
    public enum ChannelMaskType { Address, PositionNumber }

    /// <summary>
    /// One channel of the data broker; channels sort by mask type, then position or address.
    /// </summary>
    public class DataBrokerChannel : IComparable
    {
        public ChannelMaskType MaskType { get; set; }

        public uint PositionOrAddress { get; set; }

        public int CompareTo(object obj)
        {
            DataBrokerChannel other = (DataBrokerChannel)obj;
            return MaskType != other.MaskType ? MaskType.CompareTo(other.MaskType) : PositionOrAddress.CompareTo(other.PositionOrAddress);
        }
    }

    public class DataBrokerChannelInfo
    {
        public DataBrokerChannel[] ChannelList { get; set; }
    }

    /// <summary>
    /// The shell of this host for a feature's helper: its message boxes and resources, and the
    /// kernel's services for the feature's ECM.
    /// </summary>
    public class InSiteLoaderShell : IInSiteLoaderShell2
    {
        private readonly ECMPropertyPageHelper helper;

        public InSiteLoaderShell(ECMPropertyPageHelper helper)
        {
            this.helper = helper;
        }

        /// <summary>
        /// An OK message box with the caption; it waits for the user (this shell closes none by
        /// itself after the time given).
        /// </summary>
        public int MessageBox(int owner, int style, string text, string caption, int timeout)
        {
            return (int)System.Windows.Forms.MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public string GetResourceString(string name)
        {
            return ResourceHelpInfor.ResourceManager.GetString(name, ResourceHelpInfor.Culture) ?? name;
        }

        /// <summary>
        /// The kernel's ECU data service of the helper; null while the connection is not open.
        /// </summary>
        public IDataService GetECMDataService()
        {
            return helper.Services;
        }

        /// <summary>
        /// The channels of the ECM's injectors: one position channel an injector (a cylinder),
        /// numbered from 1, as many as the ECM gives cylinders.
        /// </summary>
        public DataBrokerChannelInfo GetDataBrokerChannelInfo()
        {
            IParameter cylinders = helper.Services.ReadParameter(int.Parse(FuelInjectorResetTokens.CylinderCutoutTestNumberOfCylinders, CultureInfo.InvariantCulture));
            if (cylinders.LastReadStatus != ECMServicesErrorCodes.NoError)
            {
                throw new ECMServicesException(cylinders.LastReadStatus, "The number of cylinders could not be read");
            }
            var channels = new DataBrokerChannel[Convert.ToInt32(cylinders.RawValue, CultureInfo.InvariantCulture)];
            for (int i = 0; i < channels.Length; i++)
            {
                channels[i] = new DataBrokerChannel { MaskType = ChannelMaskType.PositionNumber, PositionOrAddress = (uint)(i + 1) };
            }
            return new DataBrokerChannelInfo { ChannelList = channels };
        }
    }
}
