/*
 * Shows a sorted list of map names on the left and, in a centered label on the right, the wave
 * summary of the tier holding the selected map. The constructor deserializes a Tier array from an
 * embedded XML resource and splits each tier's Maps text into list entries. When more than one
 * screen is present, the constructor also moves the window to the second screen and goes full
 * screen. Selection changes find the tier again by name in the same array. F11, Escape and
 * double-clicks enter or leave full screen through the FullScreen property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Mw3WaveReminder.Properties;

namespace Mw3WaveReminder {
    public class MainForm : Form {

        /// <summary>
        /// Shown at startup and again whenever the list selection is cleared.
        /// </summary>
        private const string PROMPT = "Select a Map...";

        #region Member Variables

        /// <summary>
        /// Filled once in the constructor and only read afterwards; its order decides which tier
        /// wins when a map name appears in more than one tier.
        /// </summary>
        private readonly Tier[] tiers;

        #endregion

        #region Constructors

        public MainForm () {
            InitializeComponent();
            labelTierInfo.Text = PROMPT;
            // Resources.Tiers holds the XML bytes, and the stream is disposed as soon as
            // deserialization returns.
            using (var ms = new MemoryStream(Resources.Tiers)) {
                var serializer = new XmlSerializer(typeof(Tier[]));
                tiers = (Tier[]) serializer.Deserialize(ms);
            }
            foreach (var tier in tiers) {
                // Commas and spaces both act as separators and empty pieces are dropped, so "A, B"
                // yields "A" and "B" and no map name can contain a space; a name listed in two
                // tiers is added to the list twice.
                var maps = tier.Maps.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                listBoxMaps.Items.AddRange(maps);
            }
            // Screen index 1 is the second screen the system reports; StartPosition must be Manual
            // or Location would be ignored when the form is shown.
            if (Screen.AllScreens.Length > 1) {
                StartPosition = FormStartPosition.Manual;
                Location = Screen.AllScreens[1].WorkingArea.Location;
                ToggleFullScreen();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so these keys reach the form even while the
        /// list box has focus.
        /// </summary>
        protected override void OnKeyDown (KeyEventArgs e) {
            base.OnKeyDown(e);
            switch (e.KeyData) {
                case Keys.F11:
                    ToggleFullScreen();
                    break;
                // The first Escape only leaves full screen; the form closes on an Escape pressed
                // while windowed.
                case Keys.Escape:
                    if (FullScreen)
                        FullScreen = false;
                    else
                        Close();
                    break;
            }
        }

        private void ToggleFullScreen () {
            FullScreen = !FullScreen;
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, so the prompt comes back instead of a
        /// summary.
        /// </summary>
        private void listBoxMaps_SelectedIndexChanged (object sender, EventArgs e) {
            if (listBoxMaps.SelectedIndex == -1) {
                labelTierInfo.Text = PROMPT;
                return;
            }
            var mapName = listBoxMaps.SelectedItem.ToString();
            // Whole-name match on the split Maps text; the first tier in resource order wins. It
            // never throws, since every list entry was split out of some tier's Maps.
            var tier = tiers.First(t => t.Maps.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Contains(mapName));
            labelTierInfo.Text = tier.WaveSummary;
        }

        private void labelTierInfo_DoubleClick (object sender, EventArgs e) {
            ToggleFullScreen();
        }

        /// <summary>
        /// No separate flag is kept: the form counts as full screen exactly when it has no border.
        /// Setting false always restores a sizable, normal window, whatever the size was before.
        /// </summary>
        private bool FullScreen {
            get { return FormBorderStyle == FormBorderStyle.None; }
            set {
                if (value) {
                    FormBorderStyle = FormBorderStyle.None;
                    WindowState = FormWindowState.Maximized;
                }
                else {
                    FormBorderStyle = FormBorderStyle.Sizable;
                    WindowState = FormWindowState.Normal;
                }
            }
        }

        /// <summary>
        /// The base Dispose still runs when components is null.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent () {
            this.listBoxMaps = new System.Windows.Forms.ListBox();
            this.panelPadder = new System.Windows.Forms.Panel();
            this.labelTierInfo = new System.Windows.Forms.Label();
            this.panelPadder.SuspendLayout();
            this.SuspendLayout();
            // listBoxMaps
            this.listBoxMaps.BackColor = System.Drawing.Color.Black;
            this.listBoxMaps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxMaps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxMaps.ForeColor = System.Drawing.Color.DarkGray;
            this.listBoxMaps.FormattingEnabled = true;
            this.listBoxMaps.ItemHeight = 25;
            this.listBoxMaps.Location = new System.Drawing.Point(16, 15);
            this.listBoxMaps.Margin = new System.Windows.Forms.Padding(6);
            this.listBoxMaps.Name = "listBoxMaps";
            this.listBoxMaps.Size = new System.Drawing.Size(288, 472);
            // Sorting puts the entries in alphabetical order rather than tier order, which is why
            // the selection handler looks tiers up by name and not by index.
            this.listBoxMaps.Sorted = true;
            this.listBoxMaps.TabIndex = 0;
            this.listBoxMaps.SelectedIndexChanged += new System.EventHandler(this.listBoxMaps_SelectedIndexChanged);
            // A double-click on the list reuses the label's handler, so it also toggles full
            // screen.
            this.listBoxMaps.DoubleClick += new System.EventHandler(this.labelTierInfo_DoubleClick);
            // panelPadder
            this.panelPadder.BackColor = System.Drawing.Color.Black;
            this.panelPadder.Controls.Add(this.listBoxMaps);
            this.panelPadder.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelPadder.Location = new System.Drawing.Point(0, 0);
            this.panelPadder.Margin = new System.Windows.Forms.Padding(6);
            this.panelPadder.Name = "panelPadder";
            this.panelPadder.Padding = new System.Windows.Forms.Padding(16, 15, 16, 15);
            this.panelPadder.Size = new System.Drawing.Size(320, 502);
            this.panelPadder.TabIndex = 1;
            // labelTierInfo
            this.labelTierInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTierInfo.ForeColor = System.Drawing.Color.Silver;
            this.labelTierInfo.Location = new System.Drawing.Point(320, 0);
            this.labelTierInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelTierInfo.Name = "labelTierInfo";
            this.labelTierInfo.Padding = new System.Windows.Forms.Padding(4);
            this.labelTierInfo.Size = new System.Drawing.Size(531, 502);
            this.labelTierInfo.TabIndex = 2;
            this.labelTierInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTierInfo.DoubleClick += new System.EventHandler(this.labelTierInfo_DoubleClick);
            // MainForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(851, 502);
            this.Controls.Add(this.labelTierInfo);
            // The panel is added after the label; with docking, the later-added Left panel takes
            // its strip first and the Fill label gets the remaining space.
            this.Controls.Add(this.panelPadder);
            this.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Silver;
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "MW3 Wave Reminder";
            // TopMost keeps the window above other windows, including in full screen.
            this.TopMost = true;
            this.panelPadder.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private ListBox listBoxMaps;
        private IContainer components;
        private Panel panelPadder;
        private Label labelTierInfo;

        #endregion

    }
}
