using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Plotting;
using Torlalor.INSITE.Kernel.ECMServicesAPI;

namespace Torlalor.INSITE.CNL.GraphicalMonitoring
{
    /// <summary>
    /// Plots monitored parameters in a window of their own: the kernel's monitor service on the
    /// active connection samples the selected parameters of its ECM, and each value it reports is
    /// recorded and drawn by the window's plot.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class GraphicalMonitor : IGraphicalMonitor
    {
        private const int SamplingRate = 250;

        private IECMServices kernel;
        private IWin32Window shell;
        private List<IEnumerable<int>> availableGroups = new List<IEnumerable<int>>();
        private List<int> selection = new List<int>();
        private List<int> plotted = new List<int>();
        private IMonitorService monitor;
        private Form graphForm;
        private readonly PlotControl plot = new PlotControl();

        /// <summary>
        /// Keeps the kernel, the shell's window (the graph's owner, when it is one) and the groups of
        /// parameter ids the user may plot.
        /// </summary>
        public void Initialize(object kernel, object shell, object availableGroups)
        {
            this.kernel = (IECMServices)kernel;
            this.shell = shell as IWin32Window;
            this.availableGroups = ((IEnumerable)availableGroups).Cast<IEnumerable<int>>().ToList();
        }

        /// <summary>
        /// The parameter ids plotted when the graph is displayed.
        /// </summary>
        /// <exception cref="ArgumentException">A parameter is in none of the available groups.</exception>
        public void SetInitialSelection(object parameters)
        {
            List<int> parameterIds = ((IEnumerable)parameters).Cast<int>().ToList();
            foreach (int parameterId in parameterIds)
            {
                if (!availableGroups.Any(group => group.Contains(parameterId)))
                {
                    throw new ArgumentException("The parameter " + parameterId + " is in none of the groups available for plotting.", "parameters");
                }
            }
            selection = parameterIds;
        }

        public bool GraphDisplayed
        {
            get { return graphForm != null && graphForm.Visible; }
        }

        /// <summary>The graph's plot, which records the values.</summary>
        internal PlotControl Plot
        {
            get { return plot; }
        }

        /// <summary>
        /// Starts monitoring the selection on the ECM of the active connection and shows the graph.
        /// </summary>
        public void DisplayGraph()
        {
            if (GraphDisplayed)
            {
                return;
            }
            IConnection connection = kernel.Connections.Get(kernel.Connections.ActiveConnectionId);
            IECU ecm = connection.Systems[0].GetECUByAddress(0);
            monitor = kernel.MonitorServices.Add(connection.ConnectionId);
            foreach (int parameterId in plotted)
            {
                plot.RemoveChannel(parameterId.ToString());
            }
            plotted = selection.ToList();
            foreach (int parameterId in selection)
            {
                plot.AddChannel(parameterId.ToString(), kernel.MetadataServices.GetParameterDisplayNameInEnglish(parameterId, ecm.ECUType));
                monitor.AddParameter(parameterId, ecm.Id, SamplingRate, TriggerType.Periodic);
            }
            monitor.SetSamplingRate(SamplingRate);
            monitor.DisplayValueUpdated += OnDisplayValueUpdated;

            graphForm = new Form();
            graphForm.Text = "Graphical Monitoring";
            plot.Dock = DockStyle.Fill;
            graphForm.Controls.Add(plot);
            graphForm.FormClosed += (sender, e) =>
            {
                graphForm.Controls.Remove(plot);
                StopMonitoring();
            };
            plot.Start();
            monitor.StartMonitoring();
            graphForm.Show(shell);
        }

        /// <summary>
        /// Stops monitoring and closes the graph.
        /// </summary>
        public void CloseGraph()
        {
            if (graphForm != null)
            {
                graphForm.Close();
                graphForm = null;
            }
            StopMonitoring();
        }

        private void StopMonitoring()
        {
            if (monitor != null)
            {
                monitor.DisplayValueUpdated -= OnDisplayValueUpdated;
                monitor.StopMonitoring();
                kernel.MonitorServices.Remove(monitor.Id);
                monitor = null;
                plot.Stop();
            }
        }

        private void OnDisplayValueUpdated(object sender, DisplayValueUpdatedEventArgs e)
        {
            plot.AddValue(e.ParameterId.ToString(), e.Timestamp, e.DisplayValue);
        }
    }
}
