using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;

using System.Windows.Forms.Integration;
using System;
using System.Windows;

namespace CloudSyncContextMenu.Views
{
	partial class FrmFileShare
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager rm = new ResourceManager("CloudSyncContextMenu.Views.FrmFileShare", Assembly.GetExecutingAssembly());
			this.panelHost = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			//
			// panelHost
			//
			this.panelHost.BackColor = System.Drawing.Color.FromArgb(61, 84, 105);
			this.panelHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelHost.Location = new System.Drawing.Point(0, 0);
			this.panelHost.Name = "panelHost";
			this.panelHost.Size = new System.Drawing.Size(542, 320);
			this.panelHost.TabIndex = 0;
			//
			// FrmFileShare
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(61, 84, 105);
			this.ClientSize = new System.Drawing.Size(542, 320);
			this.Controls.Add(this.panelHost);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((Icon) (rm.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmFileShare";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FileShare";
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmFileShare_FormClosing);
			this.Load += new System.EventHandler(this.FrmFileShare_Load);
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Panel panelHost;

		System.Windows.Forms.Integration.ElementHost ctrlHost;
		UCFileShare ctrlFileShare;
	}
}
