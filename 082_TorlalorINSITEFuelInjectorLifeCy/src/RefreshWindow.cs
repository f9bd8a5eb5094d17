/*
 * Displays a busy indicator: a form filled by a panel holding a continuously animating marquee
 * progress bar. Creating it first asks the given caller, if there is one, to block its actions,
 * then builds the layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Torlalor.INSITE.FuelInjectorLifeCycleMonitor
{
	public class RefreshWindow : Form
	{
		private IRefresh caller;

		private IContainer components;

		private Panel outerPanel;

		private Panel contentPanel;

		private Label titleLabel;

		private Label statusLabel;

		private ProgressBar progressBar;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RefreshWindow(IRefresh caller)
		{
			this.caller = caller;
			// A null caller is accepted; the window then only shows progress and blocks nothing.
			bool flag2 = this.caller != null;
			if (flag2)
			{
				this.caller.BlockActions();
			}
			this.InitializeLayout(this, EventArgs.Empty);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeLayout(object sender, EventArgs e)
		{
			this.contentPanel = new Panel();
			this.progressBar = new ProgressBar();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			this.contentPanel.Controls.Add(this.progressBar);
			this.contentPanel.Dock = DockStyle.Fill;
			this.progressBar.TabIndex = 0;
			this.progressBar.MarqueeAnimationSpeed = 10;
			// Marquee style animates without a value, so no progress updates are needed; the speed
			// is the delay in milliseconds between animation steps.
			this.progressBar.Style = ProgressBarStyle.Marquee;
			this.Controls.Add(this.contentPanel);
			this.AutoScaleDimensions = new SizeF(8f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.TopMost = false;
			// A manual start position opens the form at its Location instead of centring it.
			this.StartPosition = FormStartPosition.Manual;
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			bool flag2 = disposing && this.components != null;
			if (flag2)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
