/*
 * Shows a borderless dialog with a blue title band, the software and firmware versions taken from
 * Constants, two support lines and a button that closes it. With no border or caption buttons,
 * that button is the only way provided to close the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Evaluation_Tool.Sources_Files.Class;

namespace Evaluation_Tool.Sources_Files.MainForm
{
    /// <summary>
    /// About / Help dialog opened modally by main_button8: software version, the firmware it goes
    /// with, and the support contacts.
    /// </summary>
    public class AboutLantelix : Form
    {
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblSupport;
        private System.Windows.Forms.Button cmdClose;

        public AboutLantelix()
        {
            InitializeComponent();
            // Set after InitializeComponent, which creates lblVersion; "\r\n" puts the two values
            // on separate lines.
            lblVersion.Text = "Software version : " + Constants.SOFTWARE_VERS + "\r\nAssociated firmware : " + Constants.ASSIOCIATED_FW;
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblSupport = new System.Windows.Forms.Label();
            this.cmdClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(0, 70, 173);
            this.pictureBox1.Location = new System.Drawing.Point(-1, -3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(951, 50);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(0, 70, 173);
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Evaluation Tool - About / Help";
            this.lblVersion.Font = new System.Drawing.Font("Verdana", 9F);
            this.lblVersion.Location = new System.Drawing.Point(12, 60);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(372, 40);
            this.lblVersion.TabIndex = 2;
            this.lblSupport.Font = new System.Drawing.Font("Verdana", 9F);
            this.lblSupport.Location = new System.Drawing.Point(12, 105);
            this.lblSupport.Name = "lblSupport";
            this.lblSupport.Size = new System.Drawing.Size(372, 40);
            this.lblSupport.TabIndex = 3;
            this.lblSupport.Text = "Support : support@vendor.example\r\nSensors : sensor-support@vendor.example";
            this.cmdClose.BackColor = System.Drawing.Color.FromArgb(0, 70, 173);
            this.cmdClose.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdClose.ForeColor = System.Drawing.Color.White;
            this.cmdClose.Location = new System.Drawing.Point(17, 150);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(362, 40);
            this.cmdClose.TabIndex = 4;
            this.cmdClose.Text = "CLOSE";
            this.cmdClose.UseVisualStyleBackColor = false;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 202);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lblSupport);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutLantelix";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About / Help";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
