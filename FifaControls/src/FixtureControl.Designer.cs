namespace FifaControls
{
    partial class FixtureControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FixtureControl));
            this.labelGameDescription = new System.Windows.Forms.Label();
            this.textHomeScore = new System.Windows.Forms.TextBox();
            this.labelScoreSeparator = new System.Windows.Forms.Label();
            this.labelAwayName = new System.Windows.Forms.Label();
            this.labelNameSeparator = new System.Windows.Forms.Label();
            this.labelHomeName = new System.Windows.Forms.Label();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.textAwayScore = new System.Windows.Forms.TextBox();
            this.panelTournament = new System.Windows.Forms.Panel();
            this.panelResult = new System.Windows.Forms.Panel();
            this.labelRightMargin = new System.Windows.Forms.Label();
            this.buttonSwitch = new System.Windows.Forms.Button();
            this.panelTournament.SuspendLayout();
            this.panelResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelGameDescription
            // 
            this.labelGameDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelGameDescription.Location = new System.Drawing.Point(174, 0);
            this.labelGameDescription.Name = "labelGameDescription";
            this.labelGameDescription.Size = new System.Drawing.Size(284, 20);
            this.labelGameDescription.TabIndex = 7;
            this.labelGameDescription.Text = "Tournament: Stage";
            this.labelGameDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textHomeScore
            // 
            this.textHomeScore.BackColor = System.Drawing.Color.White;
            this.textHomeScore.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textHomeScore.Dock = System.Windows.Forms.DockStyle.Right;
            this.textHomeScore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textHomeScore.Location = new System.Drawing.Point(306, 0);
            this.textHomeScore.Name = "textHomeScore";
            this.textHomeScore.ReadOnly = true;
            this.textHomeScore.Size = new System.Drawing.Size(21, 15);
            this.textHomeScore.TabIndex = 14;
            this.textHomeScore.Text = "0";
            this.textHomeScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelScoreSeparator
            // 
            this.labelScoreSeparator.AutoSize = true;
            this.labelScoreSeparator.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelScoreSeparator.Location = new System.Drawing.Point(327, 0);
            this.labelScoreSeparator.Name = "labelScoreSeparator";
            this.labelScoreSeparator.Size = new System.Drawing.Size(10, 13);
            this.labelScoreSeparator.TabIndex = 13;
            this.labelScoreSeparator.Text = "-";
            this.labelScoreSeparator.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // labelAwayName
            // 
            this.labelAwayName.AutoSize = true;
            this.labelAwayName.BackColor = System.Drawing.Color.White;
            this.labelAwayName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelAwayName.Location = new System.Drawing.Point(101, 0);
            this.labelAwayName.Name = "labelAwayName";
            this.labelAwayName.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelAwayName.Size = new System.Drawing.Size(63, 16);
            this.labelAwayName.TabIndex = 11;
            this.labelAwayName.Text = "Away Team";
            this.labelAwayName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNameSeparator
            // 
            this.labelNameSeparator.AutoSize = true;
            this.labelNameSeparator.BackColor = System.Drawing.Color.White;
            this.labelNameSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelNameSeparator.Location = new System.Drawing.Point(85, 0);
            this.labelNameSeparator.Name = "labelNameSeparator";
            this.labelNameSeparator.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelNameSeparator.Size = new System.Drawing.Size(16, 16);
            this.labelNameSeparator.TabIndex = 10;
            this.labelNameSeparator.Text = " - ";
            this.labelNameSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHomeName
            // 
            this.labelHomeName.AutoSize = true;
            this.labelHomeName.BackColor = System.Drawing.Color.White;
            this.labelHomeName.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelHomeName.Location = new System.Drawing.Point(20, 0);
            this.labelHomeName.Name = "labelHomeName";
            this.labelHomeName.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.labelHomeName.Size = new System.Drawing.Size(65, 16);
            this.labelHomeName.TabIndex = 9;
            this.labelHomeName.Text = "Home Team";
            this.labelHomeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Dock = System.Windows.Forms.DockStyle.Left;
            this.dateTimePicker.Location = new System.Drawing.Point(0, 0);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(174, 20);
            this.dateTimePicker.TabIndex = 8;
            this.dateTimePicker.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // textAwayScore
            // 
            this.textAwayScore.BackColor = System.Drawing.Color.White;
            this.textAwayScore.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textAwayScore.Dock = System.Windows.Forms.DockStyle.Right;
            this.textAwayScore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textAwayScore.Location = new System.Drawing.Point(337, 0);
            this.textAwayScore.Name = "textAwayScore";
            this.textAwayScore.ReadOnly = true;
            this.textAwayScore.Size = new System.Drawing.Size(21, 15);
            this.textAwayScore.TabIndex = 12;
            this.textAwayScore.Text = "0";
            this.textAwayScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // panelTournament
            // 
            this.panelTournament.Controls.Add(this.labelGameDescription);
            this.panelTournament.Controls.Add(this.dateTimePicker);
            this.panelTournament.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTournament.Location = new System.Drawing.Point(0, 0);
            this.panelTournament.Name = "panelTournament";
            this.panelTournament.Size = new System.Drawing.Size(458, 20);
            this.panelTournament.TabIndex = 15;
            // 
            // panelResult
            // 
            this.panelResult.BackColor = System.Drawing.Color.White;
            this.panelResult.Controls.Add(this.textHomeScore);
            this.panelResult.Controls.Add(this.labelScoreSeparator);
            this.panelResult.Controls.Add(this.labelAwayName);
            this.panelResult.Controls.Add(this.labelNameSeparator);
            this.panelResult.Controls.Add(this.textAwayScore);
            this.panelResult.Controls.Add(this.labelHomeName);
            this.panelResult.Controls.Add(this.labelRightMargin);
            this.panelResult.Controls.Add(this.buttonSwitch);
            this.panelResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelResult.Location = new System.Drawing.Point(0, 20);
            this.panelResult.Name = "panelResult";
            this.panelResult.Size = new System.Drawing.Size(458, 20);
            this.panelResult.TabIndex = 16;
            // 
            // labelRightMargin
            // 
            this.labelRightMargin.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelRightMargin.Location = new System.Drawing.Point(358, 0);
            this.labelRightMargin.Name = "labelRightMargin";
            this.labelRightMargin.Size = new System.Drawing.Size(100, 20);
            this.labelRightMargin.TabIndex = 15;
            // 
            // buttonSwitch
            // 
            this.buttonSwitch.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.buttonSwitch.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonSwitch.BackgroundImage")));
            this.buttonSwitch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonSwitch.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonSwitch.Location = new System.Drawing.Point(0, 0);
            this.buttonSwitch.Name = "buttonSwitch";
            this.buttonSwitch.Size = new System.Drawing.Size(20, 20);
            this.buttonSwitch.TabIndex = 16;
            this.buttonSwitch.UseVisualStyleBackColor = false;
            this.buttonSwitch.Click += new System.EventHandler(this.buttonSwitch_Click);
            // 
            // FixtureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panelResult);
            this.Controls.Add(this.panelTournament);
            this.Name = "FixtureControl";
            this.Size = new System.Drawing.Size(458, 38);
            this.panelTournament.ResumeLayout(false);
            this.panelResult.ResumeLayout(false);
            this.panelResult.PerformLayout();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.Label labelGameDescription;
        public System.Windows.Forms.TextBox textHomeScore;
        private System.Windows.Forms.Label labelScoreSeparator;
        public System.Windows.Forms.Label labelAwayName;
        private System.Windows.Forms.Label labelNameSeparator;
        public System.Windows.Forms.Label labelHomeName;
        public System.Windows.Forms.DateTimePicker dateTimePicker;
        public System.Windows.Forms.TextBox textAwayScore;
        public System.Windows.Forms.Panel panelResult;
        public System.Windows.Forms.Panel panelTournament;
        private System.Windows.Forms.Label labelRightMargin;
        private System.Windows.Forms.Button buttonSwitch;
    }
}
