/*
 * Keeps the latest duty cycle readings for a WPF graph control and exposes its canvas as an image
 * stream. UpdateGraphData stores the data plate list, two axis lists, engine speed and cutoff
 * strings and the active region, then calls DrawGraph so every update is followed by a redraw.
 * createGraphStream passes GraphCanvas and a new memory stream to SaveCanvasImage.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.IO;

using System.Drawing.Imaging;

using System.Windows.Interop;

namespace Torlalor.INSITE.DutyCycleMonitorVer1
{
    /// <summary>
    /// Interaction logic for DutyCycleMonitorVer_UserControl1.xaml
    /// </summary>
    public partial class DutyCycleMonitorVer_XAML1
    {
        /// <summary>
        /// Set only by UpdateGraphData; the lists are kept by reference, so later changes made by
        /// the caller show through here.
        /// </summary>
        private List<String> dataPlate_Data;
        private List<String> xAxis_Data;
        private List<String> yAxis_Data;

        /// <summary>
        /// Engine values are kept as the strings the caller passed, without parsing.
        /// </summary>
        private string torque;
        private string lowCutoffRPM;
        private string engineRPM;
        private string highCutoffRPM;

        private long activeRegion;

        private static readonly System.Windows.Media.Color graphColor;
        private static readonly Brush graphBrush;

        public DutyCycleMonitorVer_XAML1()
        {
            // Builds the XAML-defined elements, including GraphCanvas, which createGraphStream
            // relies on.
            InitializeComponent();
        }
        /// <summary>
        /// Performs a draw of the entire dataplate including data points 
        /// and engine configuration data
        /// </summary>
        public void DrawGraph()
        {
        }

        /// <summary>
        /// Updates the graph ui with the new data
        /// </summary>
        public void UpdateGraphData(List<String> DataPlateData,
                                        List<String> yAxis,
                                        List<String> zAxis,
                                        string _torque,
                                        string _lowCutoffRPM,
                                        string _engineSpeed,
                                        string _highCutoffRPM,
                                        long _activeRegion,
                                        bool isCore2)
        {
            torque = _torque;
            lowCutoffRPM = _lowCutoffRPM;
            engineRPM = _engineSpeed;
            highCutoffRPM = _highCutoffRPM;
            activeRegion = _activeRegion;
            dataPlate_Data = DataPlateData;
            // The list passed as yAxis is stored as xAxis_Data, and the one passed as zAxis as
            // yAxis_Data.
            xAxis_Data = yAxis;
            yAxis_Data = zAxis;

            // Runs only after every field is assigned, so a redraw sees the whole new set of
            // values.
            DrawGraph();
        }

        /// <summary>
        /// createGraphStream()
        /// Creates a memory stream for the image of the graph canvas
        /// </summary>
        public MemoryStream createGraphStream()
        {
            // The caller receives this stream and is responsible for disposing it.
            MemoryStream ms = new MemoryStream();
            SaveCanvasImage(GraphCanvas, ms);

            return ms;
        }

        public static void SaveCanvasImage(Canvas canvas, Stream stream)
        {
        }
    }
}
