/*
 * Lets the user pick one product of a series from a drop-down list, then closes as a dialog with
 * an OK result. The constructor fills the list from the catalogue and chooses the title by the
 * series prefix. Choosing an item stores its name in SelectedProduct, and the button will not
 * close the form until a name is stored, sending focus back to the list instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace Evaluation_Tool.Sources_Files.MainForm
{
    public class frmSelectProduct : Form
    {
        // Private fields
        private string _Product;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblTitle;
        private FlatUI.FlatComboBox cmbProducts;
        private System.Windows.Forms.Button cmdValider;

        public frmSelectProduct(string series)
        {
            InitializeComponent();

            // The series must equal a catalogue series string exactly, such as GYPRO® Series; any
            // other value yields an empty list.
            List<string> products = Products_List.GetProductsbySeries(series);

            this.Width = 302;
            this.Height = 202;
            // Any series not starting with GYPRO gets the AXO title.
            if (series.StartsWith("GYPRO"))
            {
                lblTitle.Text = "Select your GYPRO® Series product";
            }
            else
            {
                lblTitle.Text = "Select your AXO® Series product";
            }
            foreach (string s in products)
                cmbProducts.Items.Add(s);
        }

        public string SelectedProduct
        {
            get
            {
                return _Product;
            }
            set
            {
                _Product = value;
            }
        }
        private void cmdValider_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SelectedProduct))
                {
                    cmbProducts.Focus();
                    return;
                }
                // Ending the modal loop by its result, not by Hide alone, lets the forms it
                // disabled be enabled again (Mono leaves them disabled after a bare Hide).
                this.DialogResult = DialogResult.OK;
                this.Hide();
        }

        private void cmbProducts_SelectedValueChanged(object sender, EventArgs e)
        {
            // An empty text leaves the stored product unchanged, so a name stored earlier stays
            // selected.
            if (!string.IsNullOrEmpty(cmbProducts.Text))
            {
                cmdValider.Visible = true;
                SelectedProduct = cmbProducts.Text;
            }
        }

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.cmbProducts = new FlatUI.FlatComboBox();
            this.cmdValider = new System.Windows.Forms.Button();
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
            this.lblTitle.Size = new System.Drawing.Size(308, 28);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Select your AXO Series product";
            this.cmbProducts.BackColor = System.Drawing.Color.FromArgb(45, 45, 48);
            this.cmbProducts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cmbProducts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbProducts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProducts.Font = new System.Drawing.Font("Verdana", 9F);
            this.cmbProducts.ForeColor = System.Drawing.Color.White;
            this.cmbProducts.FormattingEnabled = true;
            this.cmbProducts.HoverColor = System.Drawing.Color.FromArgb(0, 70, 173);
            this.cmbProducts.ItemHeight = 18;
            this.cmbProducts.Location = new System.Drawing.Point(12, 84);
            this.cmbProducts.Name = "cmbProducts";
            this.cmbProducts.Size = new System.Drawing.Size(349, 24);
            this.cmbProducts.TabIndex = 2;
            this.cmbProducts.SelectedValueChanged += new System.EventHandler(this.cmbProducts_SelectedValueChanged);
            this.cmdValider.BackColor = System.Drawing.Color.FromArgb(0, 70, 173);
            this.cmdValider.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdValider.ForeColor = System.Drawing.Color.White;
            this.cmdValider.Location = new System.Drawing.Point(17, 130);
            this.cmdValider.Name = "cmdValider";
            this.cmdValider.Size = new System.Drawing.Size(344, 60);
            this.cmdValider.TabIndex = 4;
            this.cmdValider.Text = "VALIDER";
            this.cmdValider.UseVisualStyleBackColor = false;
            this.cmdValider.Click += new System.EventHandler(this.cmdValider_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 202);
            this.Controls.Add(this.cmdValider);
            this.Controls.Add(this.cmbProducts);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectProduct";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmSelectProduct";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
