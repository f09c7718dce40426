/*
 * Main window hosting a single grid built in InitializeComponent; once the form loads, the grid
 * gets spreadsheet-style key handling from ExcelLikeNavigation.
 */
#region Using directives

using System;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using System.Windows.Forms;
#endregion

namespace EnterKeyDemo
{
	/// <summary> 
	/// Summary description for Form1.
	/// </summary>


	public class Form1 : System.Windows.Forms.Form
	{
        private ExcelLikeNavigation excelLikeNavigation;
        private GridControl gridControl1;
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attaching in Load runs after InitializeComponent has created gridControl1.
        /// </summary>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            excelLikeNavigation = new ExcelLikeNavigation(gridControl1);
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
            this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Location = new System.Drawing.Point(10, 10);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.SerializeCellsBehavior = Syncfusion.Windows.Forms.Grid.GridSerializeCellsBehavior.SerializeModel;
            this.gridControl1.Size = new System.Drawing.Size(684, 469);
            this.gridControl1.SmartSizeBox = false;
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Text = "gridControl1";
            this.gridControl1.UseRightToLeftCompatibleTextBox = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 491);
            this.Controls.Add(this.gridControl1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }
	}
}
