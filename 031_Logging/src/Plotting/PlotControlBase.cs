using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Plotting
{
    /// <summary>
    /// Base for chart controls that plot vehicle channels; subclasses own the channel list and
    /// decide how AddChannel and RemoveChannel map channels to series.
    /// </summary>
    internal abstract class PlotControlBase : UserControl
    {
        #region Public Events

        /// <summary>
        /// Occurs when the user starts plotting and has stopped plotting.
        /// </summary>
        public event EventHandler<ChangeArgs> StartedStopped;

        #endregion

        #region Protected Fields

        // Tracks which of the auto assigned colours are in use.
        protected Dictionary<Color, bool> SeriesColorFlags;
        /// <summary>
        /// The fields below are untyped and never read here, so any meaning comes from the subclass
        /// that sets them.
        /// </summary>
        protected object ChartTag;
        /// <summary>
        /// Nothing in this class sets or clears this flag; subclasses decide when content counts as
        /// changed.
        /// </summary>
        protected bool IsDirty;
        protected object PlotContent;
        protected object HeaderContent;
        protected object FooterContent;
        protected object LegendContent;
        protected object AxisContent;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a channel to the channel list.  Returns the index of the newly added channel.
        /// </summary>
        /// <param name="channel">The channel message to read from the vehicle.</param>
        /// <param name="shortName">The short name for the given channel.</param>
        /// <returns>The index in the plot list that the newly added channel has been placed.</returns>
        public abstract int AddChannel(string channel, string shortName);

        /// <summary>
        /// Removes the channel identified by the channel parameter from the channel list.
        /// </summary>
        /// <param name="channel">The channel to remove from the channel list.</param>
        public abstract void RemoveChannel(string channel);

        #endregion

        #region Color Methods

        // The list of colours we can auto assign to the plot.
        private static Color[] cColorList = { Color.Red,
                                         Color.Blue,
                                         Color.FromArgb(0, 179, 0),
                                         Color.FromArgb(255, 95, 149),
                                         Color.FromArgb(171, 59, 169),
                                         Color.Black };

        /// <summary>
        /// The first colour of the list not in use, now marked in use; when all are in use, the
        /// colours are handed out again from the first.
        /// </summary>
        protected Color TakeSeriesColor()
        {
            if (SeriesColorFlags == null)
            {
                SeriesColorFlags = new Dictionary<Color, bool>();
            }
            Color color = Array.Find(cColorList, c => !SeriesColorFlags.ContainsKey(c) || !SeriesColorFlags[c]);
            if (color.IsEmpty)
            {
                color = cColorList[SeriesColorFlags.Count % cColorList.Length];
            }
            SeriesColorFlags[color] = true;
            return color;
        }

        /// <summary>
        /// Marks the colour free for the next channel.
        /// </summary>
        protected void ReleaseSeriesColor(Color color)
        {
            if (SeriesColorFlags != null && SeriesColorFlags.ContainsKey(color))
            {
                SeriesColorFlags[color] = false;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises StartedStopped.
        /// </summary>
        protected void OnStartedStopped(bool started)
        {
            EventHandler<ChangeArgs> handler = StartedStopped;
            if (handler != null)
            {
                handler(this, new ChangeArgs(started));
            }
        }

        #endregion
    }
}
