/*
 * Channel state lives in the channels dictionary, and that dictionary is also the lock that
 * AddChannel, RemoveChannel, AddValue, GetRecords and OnPaint take. Values come in through
 * AddValue, which can be called off the UI thread: it stores a record only between Start and Stop,
 * and it queues a repaint through BeginInvoke. OnPaint places every channel on one shared time
 * axis. It then scales each channel's numbers to the full height on their own. IsDirty is set by
 * every change and cleared after a paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Logging;

namespace Plotting
{
    /// <summary>
    /// Plots channels of monitored values against time: each channel gets a colour and keeps every
    /// value added to it as a log record (value in Details, time in Timestamp as milliseconds);
    /// the numeric values are drawn as one line a channel.
    /// </summary>
    internal class PlotControl : PlotControlBase
    {
        private class Channel
        {
            public string ShortName;
            public Color Color;
            public List<LogRecord> Records = new List<LogRecord>();
        }

        /// <summary>
        /// Keeps channels in the order they were added; the legend is drawn in this order, and
        /// AddChannel returns a position in this list.
        /// </summary>
        private readonly List<string> channelNames = new List<string>();
        private readonly Dictionary<string, Channel> channels = new Dictionary<string, Channel>();
        /// <summary>
        /// Set by Start and cleared by Stop; while it is false, AddValue drops every value.
        /// </summary>
        private bool plotting;

        public PlotControl()
        {
            // Each new value repaints the whole control, and double buffering keeps that from
            // flickering.
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        /// <exception cref="ArgumentException">The channel is plotted already.</exception>
        public override int AddChannel(string channel, string shortName)
        {
            lock (channels)
            {
                if (channels.ContainsKey(channel))
                {
                    throw new ArgumentException("The channel " + channel + " is plotted already.", "channel");
                }
                // The duplicate check comes first, so a rejected channel takes no colour.
                channels[channel] = new Channel { ShortName = shortName, Color = TakeSeriesColor() };
                channelNames.Add(channel);
                IsDirty = true;
                // The first channel added returns 0 and the second returns 1.
                return channelNames.Count - 1;
            }
        }

        public override void RemoveChannel(string channel)
        {
            lock (channels)
            {
                Channel removed;
                if (channels.TryGetValue(channel, out removed))
                {
                    ReleaseSeriesColor(removed.Color);
                    channels.Remove(channel);
                    channelNames.Remove(channel);
                    IsDirty = true;
                }
            }
            // The repaint is requested only after the lock is released.
            Invalidate();
        }

        /// <summary>True between Start and Stop; values are recorded only then.</summary>
        public bool IsPlotting
        {
            get { return plotting; }
        }

        public void Start()
        {
            plotting = true;
            OnStartedStopped(true);
        }

        public void Stop()
        {
            plotting = false;
            OnStartedStopped(false);
        }

        /// <summary>
        /// Records a value of a channel (while plotting) and redraws.
        /// </summary>
        public void AddValue(string channel, DateTime timestamp, string value)
        {
            lock (channels)
            {
                Channel plotted;
                if (!plotting || !channels.TryGetValue(channel, out plotted))
                {
                    return;
                }
                // DateTime ticks are 100 ns and TicksPerMillisecond is 10000, so 25,000,000 ticks
                // become 2500 ms.
                long milliseconds = timestamp.Ticks / TimeSpan.TicksPerMillisecond;
                LogRecord record = new LogRecord();
                record.Source = channel;
                record.Label = plotted.ShortName;
                record.Timestamp = milliseconds;
                // The record's position within its own channel, starting at 0.
                record.Sequence = plotted.Records.Count;
                // Gap in ms since the channel's previous record, for example 1250 - 1000 = 250;
                // the first record gets 0.
                record.Interval = plotted.Records.Count == 0 ? 0 : (int)(milliseconds - plotted.Records[plotted.Records.Count - 1].Timestamp);
                record.Details = value;
                // A null value is still stored, but OnPaint skips it because the record is
                // disabled.
                record.IsEnabled = value != null;
                plotted.Records.Add(record);
                IsDirty = true;
            }
            // BeginInvoke needs a window handle; before one exists, no repaint is queued. It posts
            // Invalidate to the control's thread without waiting for the paint.
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(Invalidate));
            }
        }

        /// <summary>The values recorded for the channel, oldest first; none for a channel not plotted.</summary>
        public IList<LogRecord> GetRecords(string channel)
        {
            lock (channels)
            {
                Channel plotted;
                // Returns a new list, so the caller can enumerate it while AddValue keeps
                // appending.
                return channels.TryGetValue(channel, out plotted) ? plotted.Records.ToList() : new List<LogRecord>();
            }
        }

        /// <summary>Draws each channel's numeric values, time across, each channel scaled to the height.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            lock (channels)
            {
                // The time axis starts at the earliest record of any channel, including records
                // that are not numeric.
                List<LogRecord> all = channels.Values.SelectMany(channel => channel.Records).ToList();
                if (all.Count == 0)
                {
                    return;
                }
                long start = all.Min(record => record.Timestamp);
                // The span is at least 1 so that equal timestamps cannot divide by zero. With
                // records from 1000 to 3000, start is 1000 and span is 2000, so a record at 2000
                // lands at mid-width.
                long span = Math.Max(1, all.Max(record => record.Timestamp) - start);
                // Legend lines are stacked one font height apart from y = 2, one for every
                // channel, even a channel with nothing to draw.
                int legendY = 2;
                foreach (string name in channelNames)
                {
                    Channel channel = channels[name];
                    List<PointF> values = new List<PointF>();
                    foreach (LogRecord record in channel.Records)
                    {
                        double value;
                        // The invariant culture reads "1.5" the same way under any locale; text
                        // that does not parse is skipped.
                        if (record.IsEnabled && double.TryParse(record.Details, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        {
                            values.Add(new PointF(record.Timestamp - start, (float)value));
                        }
                    }
                    using (Pen pen = new Pen(channel.Color))
                    using (Brush brush = new SolidBrush(channel.Color))
                    {
                        e.Graphics.DrawString(channel.ShortName, Font, brush, 2, legendY);
                        legendY += Font.Height;
                        // DrawLines needs at least two points.
                        if (values.Count > 1)
                        {
                            float min = values.Min(point => point.Y);
                            // The range floor keeps a constant channel from dividing by zero. With
                            // min 10, max 20 and Height 101, the value 15 maps to 100 - 5 * 100 /
                            // 10 = 50, which is mid-height.
                            float range = Math.Max(1e-6f, values.Max(point => point.Y) - min);
                            e.Graphics.DrawLines(pen, values.Select(point => new PointF(
                                point.X * (Width - 1) / span,
                                (Height - 1) - (point.Y - min) * (Height - 1) / range)).ToArray());
                        }
                    }
                }
            }
            // The early return when nothing is recorded leaves IsDirty as it was.
            IsDirty = false;
        }
    }
}
