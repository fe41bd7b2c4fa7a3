namespace SoftDesk
{
    partial class SoftDeskForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private LiveForm.LiveFormToolStripMenu liveFormToolStripMenu1;
        private LiveForm.LiveFormPanel liveFormPanel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region --Initialize Custom Components--

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.liveFormPanel1 = new LiveForm.LiveFormPanel();
            this.liveFormToolStripMenu1 = new LiveForm.LiveFormToolStripMenu();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.liveFormPanel1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(284, 262);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(284, 262);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.liveFormToolStripMenu1);
            // 
            // liveFormPanel1
            // 
            this.liveFormPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.liveFormPanel1.Designmode = false;
            this.liveFormPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.liveFormPanel1.Location = new System.Drawing.Point(0, 0);
            this.liveFormPanel1.Name = "liveFormPanel1";
            this.liveFormPanel1.Size = new System.Drawing.Size(284, 262);
            this.liveFormPanel1.TabIndex = 0;
            this.liveFormPanel1.DesignmodeChanged += new System.EventHandler(this.liveFormPanel1_DesignmodeChanged);
            // 
            // liveFormToolStripMenu1
            // 
            this.liveFormToolStripMenu1.BackColor = System.Drawing.SystemColors.Control;
            this.liveFormToolStripMenu1.Dock = System.Windows.Forms.DockStyle.None;
            this.liveFormToolStripMenu1.Location = new System.Drawing.Point(3, 0);
            this.liveFormToolStripMenu1.Name = "liveFormToolStripMenu1";
            this.liveFormToolStripMenu1.Size = new System.Drawing.Size(267, 25);
            this.liveFormToolStripMenu1.TabIndex = 1;
            this.liveFormToolStripMenu1.SbCopySizeChecked = false;
            this.liveFormToolStripMenu1.SmItAutoAlignChecked = false;
            this.liveFormToolStripMenu1.StbGridSizeText = "15";
            this.liveFormToolStripMenu1.Visible = false;
            // 
            // SoftDeskForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.toolStripContainer1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SoftDeskForm";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SoftDesk_FormClosing);
            this.DockStateChanged += new System.EventHandler(this.SoftDesk_DockStateChanged);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
