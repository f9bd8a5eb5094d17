using System.ComponentModel;
using System.Windows.Forms;

namespace Torlalor.DatalinkSelectionControl
{
    /// <summary>
    /// The datalink selection control: the vendor, device and channel lists of a DSCViewModel, one
    /// under the other with their labels. Picking an entry sets the view model's selected index;
    /// the lists and labels follow the view model's change notifications. The selection reads from
    /// the view model (DriverPrefix, DeviceId, UsableChannel).
    /// </summary>
    public class DSCView : UserControl
    {
        private readonly Label vendorLabel = new Label { Left = 8, Top = 8, Width = 300 };
        private readonly ComboBox vendorList = new ComboBox { Left = 8, Top = 28, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label deviceLabel = new Label { Left = 8, Top = 58, Width = 300 };
        private readonly ComboBox deviceList = new ComboBox { Left = 8, Top = 78, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Label channelLabel = new Label { Left = 8, Top = 108, Width = 300 };
        private readonly ComboBox channelList = new ComboBox { Left = 8, Top = 128, Width = 300, DropDownStyle = ComboBoxStyle.DropDownList };

        private bool refreshing;

        public DSCView(DSCViewModel viewModel)
        {
            ViewModel = viewModel;
            Width = 320;
            Height = 160;
            Controls.AddRange(new Control[] { vendorLabel, vendorList, deviceLabel, deviceList, channelLabel, channelList });

            // A new vendor or device reloads the channel list, which then has no channel chosen.
            vendorList.SelectedIndexChanged += (sender, e) => Select(() => { ViewModel.VendorSelectedIndex = vendorList.SelectedIndex; ViewModel.UsableChannelsSelectedIndex = -1; });
            deviceList.SelectedIndexChanged += (sender, e) => Select(() => { ViewModel.DeviceSelectedIndex = deviceList.SelectedIndex; ViewModel.UsableChannelsSelectedIndex = -1; });
            channelList.SelectedIndexChanged += (sender, e) => Select(() => ViewModel.UsableChannelsSelectedIndex = channelList.SelectedIndex);
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            RefreshLists();
        }

        public DSCViewModel ViewModel { get; private set; }

        public ComboBox VendorComboBox { get { return vendorList; } }

        public ComboBox DeviceComboBox { get { return deviceList; } }

        public ComboBox ChannelComboBox { get { return channelList; } }

        private void Select(System.Action select)
        {
            if (!refreshing)
            {
                select();
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshLists();
        }

        /// <summary>
        /// Fills the lists and labels from the view model and shows its selections.
        /// </summary>
        private void RefreshLists()
        {
            refreshing = true;
            try
            {
                vendorLabel.Text = ViewModel.VendorLabel;
                deviceLabel.Text = ViewModel.DeviceLabel;
                channelLabel.Text = ViewModel.UsableChannelLabel;
                Fill(vendorList, ViewModel.VendorList.ToArray(), ViewModel.VendorSelectedIndex);
                Fill(deviceList, ViewModel.DeviceList.ToArray(), ViewModel.DeviceSelectedIndex);
                Fill(channelList, ViewModel.UsableChannels.ConvertAll(channel => (object)channel).ToArray(), ViewModel.UsableChannelsSelectedIndex);
            }
            finally
            {
                refreshing = false;
            }
        }

        private static void Fill(ComboBox list, object[] items, int selectedIndex)
        {
            list.BeginUpdate();
            list.Items.Clear();
            list.Items.AddRange(items);
            list.SelectedIndex = selectedIndex < items.Length ? selectedIndex : -1;
            list.EndUpdate();
        }
    }
}
