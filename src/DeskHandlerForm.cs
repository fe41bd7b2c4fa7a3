/*
 * A tool window that lists the available desks in a grid and passes each toolbar button and grid
 * click on to a DeskHandler. The constructor registers the form in ContextManager and shows the
 * file and server toolbar only in Standalone mode. Open, Save and Save As share one remembered
 * file name: Save writes to the last file opened or saved, and falls back to Save As until such a
 * file exists. The project save and load hooks call the handler registered in ContextManager
 * before passing on to the base window.
 */
using Lumos.GUI.BaseWindow;
using LumosLIB.GUI.Windows;
using System.Windows.Forms;
using SoftDesk.Properties;

namespace SoftDesk
{
    /// <summary>
    /// Repräsentiert das Plugin in Lumos
    /// </summary>
    public class DeskHandlerForm : ToolWindow
    {
        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose finds it null and skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Generierter Konstruktor
        /// </summary>
        public DeskHandlerForm() : this(ESoftDeskMode.LumosPlugin)
        {
        }

        /// <summary>
        /// hier wird die Instance des DeskHandlers gehalten
        /// </summary>
        public readonly DeskHandler myDeskHandler = new DeskHandler();

        /// <summary>
        /// Konstruktor für den DeskHandlerForm
        /// </summary>
        /// <param name="Mode">der aktuelle Modus</param>
        public DeskHandlerForm(ESoftDeskMode Mode)
        {
            // This registration runs before the controls are built, and a second DeskHandlerForm
            // throws here.
            ContextManager.DeskHandlerForm = this;
            InitializeComponent();
            // Visibility follows ContextManager.Mode, so Program must set Standalone before
            // building the form. In any other mode the file and server toolbar stays hidden.
            if (ContextManager.Mode == ESoftDeskMode.Standalone)
                tS_AvailableForms.Visible = true;
            else
                tS_AvailableForms.Visible = false;
        }

        private void tSB_AddDesk_Click(object sender, System.EventArgs e)
        {
            myDeskHandler.AddDesk();
        }

        private void tSB_edit_Click(object sender, System.EventArgs e)
        {
            // The edit button always calls EditDesk(true). The Designmode checkbox instead picks
            // true or false from its cell.
            myDeskHandler.EditDesk(true);
        }

        private void dGV_AvailableDesks_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The grid's mouse event args, which carry the clicked row and column, go straight to
            // LoadDesk.
            myDeskHandler.LoadDesk(e);
        }

        private void tSB_import_Click(object sender, System.EventArgs e)
        {
            myDeskHandler.ImportDesk();
        }

        private void tSB_export_Click(object sender, System.EventArgs e)
        {
            myDeskHandler.ExportDesk();
        }

        private void tSB_delete_Click(object sender, System.EventArgs e)
        {
            myDeskHandler.DeleteDesk();
        }

        private void tSB_copy_Click(object sender, System.EventArgs e)
        {
            myDeskHandler.CopyDesk();
        }

        /// <summary>
        /// die zuletzt geöffnete oder gespeicherte Datei
        /// </summary>
        private string myFileName = null;

        /// <summary>
        /// Both file dialogs get the same single .softdesks filter. FilterIndex is one-based, so 1
        /// selects that filter.
        /// </summary>
        private static void PrepareDialog(FileDialog dialog, string title)
        {
            dialog.Filter = "Softdesk files (*.softdesks)|*.softdesks";
            dialog.FilterIndex = 1;
            dialog.Title = title;
            dialog.DefaultExt = ".softdesks";
        }

        public virtual void tSB_open_Click(object sender, System.EventArgs e)
        {
            PrepareDialog(oFD, "open desks");
            // The file name is remembered only when the user confirms and LoadAvailableDesks
            // returns 1. A cancel or any other result keeps the earlier name, so Save still
            // targets the previous file.
            if (oFD.ShowDialog() == DialogResult.OK && myDeskHandler.LoadAvailableDesks(oFD.FileName) == 1)
                myFileName = oFD.FileName;
        }

        public virtual  void tSB_save_Click(object sender, System.EventArgs e)
        {
            // With no file opened or saved yet, Save behaves as Save As.
            if (myFileName == null)
                tSB_saveas_Click(sender, e);
            else
                myDeskHandler.SaveAllDesks(myFileName);
        }

        public virtual  void tSB_saveas_Click(object sender, System.EventArgs e)
        {
            PrepareDialog(sFD, "save desks");
            if (sFD.ShowDialog() == DialogResult.OK)
            {
                // The save runs before the name is recorded, so an exception from SaveAllDesks
                // leaves the remembered name unchanged.
                myDeskHandler.SaveAllDesks(sFD.FileName);
                myFileName = sFD.FileName;
            }
        }

        public virtual void tSBConnectionForm_Click(object sender, System.EventArgs e)
        {
        }

        public virtual void tSBStartServer_Click(object sender, System.EventArgs e)
        {
            // These handlers only swap the enabled state of the two buttons, so only one of start
            // and stop is clickable. InitializeComponent starts with stop disabled.
            tSBStartServer.Enabled = false;
            tSBStopServer.Enabled = true;
        }

        public virtual void tSBStopServer_Click(object sender, System.EventArgs e)
        {
            tSBStartServer.Enabled = true;
            tSBStopServer.Enabled = false;
        }

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.ToolStrip tS_AvailableFormsEdit;
        private System.Windows.Forms.ToolStripButton tSB_AddDesk;
        private System.Windows.Forms.ToolStripButton tSB_delete;
        private System.Windows.Forms.ToolStripButton tSB_import;
        private System.Windows.Forms.ToolStripButton tSB_export;
        public System.Windows.Forms.DataGridView dGV_AvailableDesks;
        private System.Windows.Forms.ToolStripButton tSB_edit;
        public System.Windows.Forms.SaveFileDialog sFD;
        public System.Windows.Forms.OpenFileDialog oFD;
        private System.Windows.Forms.ToolStripButton tSB_copy;
        private System.Windows.Forms.ToolStrip tS_AvailableForms;
        private System.Windows.Forms.ToolStripButton tSB_open;
        private System.Windows.Forms.ToolStripButton tSB_save;
        private System.Windows.Forms.ToolStripButton tSB_saveas;
        private System.Windows.Forms.DataGridViewTextBoxColumn Desk;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Designmode;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tSBConnectionForm;
        private ToolStripButton tSBStartServer;
        private ToolStripButton tSBStopServer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeskHandlerForm));
          this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
          this.dGV_AvailableDesks = new System.Windows.Forms.DataGridView();
          this.Desk = new System.Windows.Forms.DataGridViewTextBoxColumn();
          this.Designmode = new System.Windows.Forms.DataGridViewCheckBoxColumn();
          this.tS_AvailableFormsEdit = new System.Windows.Forms.ToolStrip();
          this.tSB_AddDesk = new System.Windows.Forms.ToolStripButton();
          this.tSB_copy = new System.Windows.Forms.ToolStripButton();
          this.tSB_edit = new System.Windows.Forms.ToolStripButton();
          this.tSB_delete = new System.Windows.Forms.ToolStripButton();
          this.tSB_import = new System.Windows.Forms.ToolStripButton();
          this.tSB_export = new System.Windows.Forms.ToolStripButton();
          this.tS_AvailableForms = new System.Windows.Forms.ToolStrip();
          this.tSB_open = new System.Windows.Forms.ToolStripButton();
          this.tSB_save = new System.Windows.Forms.ToolStripButton();
          this.tSB_saveas = new System.Windows.Forms.ToolStripButton();
          this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
          this.tSBConnectionForm = new System.Windows.Forms.ToolStripButton();
          this.tSBStartServer = new System.Windows.Forms.ToolStripButton();
          this.tSBStopServer = new System.Windows.Forms.ToolStripButton();
          this.sFD = new System.Windows.Forms.SaveFileDialog();
          this.oFD = new System.Windows.Forms.OpenFileDialog();
          this.toolStripContainer1.ContentPanel.SuspendLayout();
          this.toolStripContainer1.RightToolStripPanel.SuspendLayout();
          this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
          this.toolStripContainer1.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.dGV_AvailableDesks)).BeginInit();
          this.tS_AvailableFormsEdit.SuspendLayout();
          this.tS_AvailableForms.SuspendLayout();
          this.SuspendLayout();
          // 
          // toolStripContainer1
          // 
          // 
          // toolStripContainer1.ContentPanel
          // 
          this.toolStripContainer1.ContentPanel.Controls.Add(this.dGV_AvailableDesks);
          this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(353, 281);
          this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
          this.toolStripContainer1.Name = "toolStripContainer1";
          // 
          // toolStripContainer1.RightToolStripPanel
          // 
          this.toolStripContainer1.RightToolStripPanel.Controls.Add(this.tS_AvailableFormsEdit);
          this.toolStripContainer1.Size = new System.Drawing.Size(385, 306);
          this.toolStripContainer1.TabIndex = 0;
          this.toolStripContainer1.Text = "toolStripContainer1";
          // 
          // toolStripContainer1.TopToolStripPanel
          // 
          this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tS_AvailableForms);
          // 
          // dGV_AvailableDesks
          // 
          this.dGV_AvailableDesks.AllowUserToAddRows = false;
          this.dGV_AvailableDesks.AllowUserToDeleteRows = false;
          this.dGV_AvailableDesks.AllowUserToResizeRows = false;
          this.dGV_AvailableDesks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
          this.dGV_AvailableDesks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Desk,
            this.Designmode});
          this.dGV_AvailableDesks.Dock = System.Windows.Forms.DockStyle.Fill;
          this.dGV_AvailableDesks.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
          this.dGV_AvailableDesks.Location = new System.Drawing.Point(0, 0);
          this.dGV_AvailableDesks.MultiSelect = false;
          this.dGV_AvailableDesks.Name = "dGV_AvailableDesks";
          this.dGV_AvailableDesks.RowHeadersVisible = false;
          this.dGV_AvailableDesks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
          this.dGV_AvailableDesks.Size = new System.Drawing.Size(353, 281);
          this.dGV_AvailableDesks.TabIndex = 0;
          this.dGV_AvailableDesks.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dGV_AvailableDesks_CellMouseDoubleClick);
          this.dGV_AvailableDesks.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dGV_AvailableDesks_CellContentClick);
          // 
          // Desk
          // 
          this.Desk.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
          this.Desk.HeaderText = "Desk";
          this.Desk.Name = "Desk";
          this.Desk.ReadOnly = true;
          // 
          // Designmode
          // 
          this.Designmode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
          this.Designmode.FalseValue = "false";
          this.Designmode.HeaderText = "Designmode";
          this.Designmode.IndeterminateValue = "false";
          this.Designmode.Name = "Designmode";
          this.Designmode.TrueValue = "true";
          this.Designmode.Width = 72;
          // 
          // tS_AvailableFormsEdit
          // 
          this.tS_AvailableFormsEdit.Dock = System.Windows.Forms.DockStyle.None;
          this.tS_AvailableFormsEdit.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
          this.tS_AvailableFormsEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSB_AddDesk,
            this.tSB_copy,
            this.tSB_edit,
            this.tSB_delete,
            this.tSB_import,
            this.tSB_export});
          this.tS_AvailableFormsEdit.Location = new System.Drawing.Point(0, 3);
          this.tS_AvailableFormsEdit.Name = "tS_AvailableFormsEdit";
          this.tS_AvailableFormsEdit.Size = new System.Drawing.Size(32, 159);
          this.tS_AvailableFormsEdit.TabIndex = 0;
          // 
          // tSB_AddDesk
          // 
          this.tSB_AddDesk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_AddDesk.Image = global::SoftDesk.Properties.Resources.add2;
          this.tSB_AddDesk.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_AddDesk.Name = "tSB_AddDesk";
          this.tSB_AddDesk.Size = new System.Drawing.Size(30, 20);
          this.tSB_AddDesk.Text = "add";
          this.tSB_AddDesk.ToolTipText = "add";
          this.tSB_AddDesk.Click += new System.EventHandler(this.tSB_AddDesk_Click);
          // 
          // tSB_copy
          // 
          this.tSB_copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_copy.Image = ((System.Drawing.Image)(resources.GetObject("tSB_copy.Image")));
          this.tSB_copy.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_copy.Name = "tSB_copy";
          this.tSB_copy.Size = new System.Drawing.Size(30, 20);
          this.tSB_copy.Text = "copy";
          this.tSB_copy.Click += new System.EventHandler(this.tSB_copy_Click);
          // 
          // tSB_edit
          // 
          this.tSB_edit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_edit.Image = ((System.Drawing.Image)(resources.GetObject("tSB_edit.Image")));
          this.tSB_edit.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_edit.Name = "tSB_edit";
          this.tSB_edit.Size = new System.Drawing.Size(30, 20);
          this.tSB_edit.Text = "edit";
          this.tSB_edit.ToolTipText = "edit";
          this.tSB_edit.Click += new System.EventHandler(this.tSB_edit_Click);
          // 
          // tSB_delete
          // 
          this.tSB_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_delete.Image = ((System.Drawing.Image)(resources.GetObject("tSB_delete.Image")));
          this.tSB_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_delete.Name = "tSB_delete";
          this.tSB_delete.Size = new System.Drawing.Size(30, 20);
          this.tSB_delete.Text = "delete";
          this.tSB_delete.ToolTipText = "delete";
          this.tSB_delete.Click += new System.EventHandler(this.tSB_delete_Click);
          // 
          // tSB_import
          // 
          this.tSB_import.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_import.Image = ((System.Drawing.Image)(resources.GetObject("tSB_import.Image")));
          this.tSB_import.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_import.Name = "tSB_import";
          this.tSB_import.Size = new System.Drawing.Size(30, 20);
          this.tSB_import.Text = "import";
          this.tSB_import.ToolTipText = "import";
          this.tSB_import.Click += new System.EventHandler(this.tSB_import_Click);
          // 
          // tSB_export
          // 
          this.tSB_export.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_export.Image = ((System.Drawing.Image)(resources.GetObject("tSB_export.Image")));
          this.tSB_export.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_export.Name = "tSB_export";
          this.tSB_export.Size = new System.Drawing.Size(30, 20);
          this.tSB_export.Text = "export";
          this.tSB_export.ToolTipText = "export";
          this.tSB_export.Click += new System.EventHandler(this.tSB_export_Click);
          // 
          // tS_AvailableForms
          // 
          this.tS_AvailableForms.Dock = System.Windows.Forms.DockStyle.None;
          this.tS_AvailableForms.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
          this.tS_AvailableForms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSB_open,
            this.tSB_save,
            this.tSB_saveas,
            this.toolStripSeparator1,
            this.tSBConnectionForm,
            this.tSBStartServer,
            this.tSBStopServer});
          this.tS_AvailableForms.Location = new System.Drawing.Point(3, 0);
          this.tS_AvailableForms.Name = "tS_AvailableForms";
          this.tS_AvailableForms.Size = new System.Drawing.Size(147, 25);
          this.tS_AvailableForms.TabIndex = 0;
          // 
          // tSB_open
          // 
          this.tSB_open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_open.Image = ((System.Drawing.Image)(resources.GetObject("tSB_open.Image")));
          this.tSB_open.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_open.Name = "tSB_open";
          this.tSB_open.Size = new System.Drawing.Size(23, 22);
          this.tSB_open.Text = "open";
          this.tSB_open.Click += new System.EventHandler(this.tSB_open_Click);
          // 
          // tSB_save
          // 
          this.tSB_save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_save.Image = ((System.Drawing.Image)(resources.GetObject("tSB_save.Image")));
          this.tSB_save.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_save.Name = "tSB_save";
          this.tSB_save.Size = new System.Drawing.Size(23, 22);
          this.tSB_save.Text = "save";
          this.tSB_save.Click += new System.EventHandler(this.tSB_save_Click);
          // 
          // tSB_saveas
          // 
          this.tSB_saveas.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSB_saveas.Image = ((System.Drawing.Image)(resources.GetObject("tSB_saveas.Image")));
          this.tSB_saveas.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSB_saveas.Name = "tSB_saveas";
          this.tSB_saveas.Size = new System.Drawing.Size(23, 22);
          this.tSB_saveas.Text = "save as";
          this.tSB_saveas.Click += new System.EventHandler(this.tSB_saveas_Click);
          // 
          // toolStripSeparator1
          // 
          this.toolStripSeparator1.Name = "toolStripSeparator1";
          this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
          // 
          // tSBConnectionForm
          // 
          this.tSBConnectionForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSBConnectionForm.Image = ((System.Drawing.Image)(resources.GetObject("tSBConnectionForm.Image")));
          this.tSBConnectionForm.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSBConnectionForm.Name = "tSBConnectionForm";
          this.tSBConnectionForm.Size = new System.Drawing.Size(23, 22);
          this.tSBConnectionForm.Text = "connections";
          this.tSBConnectionForm.ToolTipText = "connections";
          this.tSBConnectionForm.Click += new System.EventHandler(this.tSBConnectionForm_Click);
          // 
          // tSBStartServer
          // 
          this.tSBStartServer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSBStartServer.Image = ((System.Drawing.Image)(resources.GetObject("tSBStartServer.Image")));
          this.tSBStartServer.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSBStartServer.Name = "tSBStartServer";
          this.tSBStartServer.Size = new System.Drawing.Size(23, 22);
          this.tSBStartServer.Text = "start";
          this.tSBStartServer.ToolTipText = "Start server";
          this.tSBStartServer.Click += new System.EventHandler(this.tSBStartServer_Click);
          // 
          // tSBStopServer
          // 
          this.tSBStopServer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.tSBStopServer.Enabled = false;
          this.tSBStopServer.Image = ((System.Drawing.Image)(resources.GetObject("tSBStopServer.Image")));
          this.tSBStopServer.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.tSBStopServer.Name = "tSBStopServer";
          this.tSBStopServer.Size = new System.Drawing.Size(23, 22);
          this.tSBStopServer.Text = "stop";
          this.tSBStopServer.ToolTipText = "Stop server";
          this.tSBStopServer.Click += new System.EventHandler(this.tSBStopServer_Click);
          // 
          // DeskHandlerForm
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.ClientSize = new System.Drawing.Size(385, 306);
          this.Controls.Add(this.toolStripContainer1);
          this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.Location = new System.Drawing.Point(0, 0);
          this.MainFormMenu = MenuType.Softpult;
          this.Name = "DeskHandlerForm";
          this.TabText = "Softdesks";
          this.Text = "Softdesks";
          this.toolStripContainer1.ContentPanel.ResumeLayout(false);
          this.toolStripContainer1.RightToolStripPanel.ResumeLayout(false);
          this.toolStripContainer1.RightToolStripPanel.PerformLayout();
          this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
          this.toolStripContainer1.TopToolStripPanel.PerformLayout();
          this.toolStripContainer1.ResumeLayout(false);
          this.toolStripContainer1.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.dGV_AvailableDesks)).EndInit();
          this.tS_AvailableFormsEdit.ResumeLayout(false);
          this.tS_AvailableFormsEdit.PerformLayout();
          this.tS_AvailableForms.ResumeLayout(false);
          this.tS_AvailableForms.PerformLayout();
          this.ResumeLayout(false);

        }

        private void dGV_AvailableDesks_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the Designmode checkbox column reacts to clicks.
            if (dGV_AvailableDesks.Columns[e.ColumnIndex].Name == "Designmode")
            {
                // RowIndex -1 is the header row, which has no cell to read.
                if (e.RowIndex == -1)
                    return;

                // Because EditMode is EditProgrammatically, the click does not flip the checkbox,
                // so the value read is the state before the click. A true value calls
                // EditDesk(false), and a false or null value calls EditDesk(true). This call goes
                // through ContextManager.DeskHandler, not the myDeskHandler field.
                if (dGV_AvailableDesks[e.ColumnIndex, e.RowIndex].Value != null && (bool)dGV_AvailableDesks[e.ColumnIndex, e.RowIndex].Value)
                    ContextManager.DeskHandler.EditDesk(false);
                else
                    ContextManager.DeskHandler.EditDesk(true);
            }
        }

        /// <summary>
        /// Letzte Aktion vor dem Speichern des Projektes
        /// </summary>
        public override void saveProject()
        {
            // Desks are written without a file name, through the ContextManager handler, before
            // the base class saves the project.
            ContextManager.DeskHandler.SaveAllDesks();
            base.saveProject();
        }

        /// <summary>
        /// Erste Aktion nach dem Laden des Projektes
        /// </summary>
        public override void loadProject()
        {
            // Desks are loaded before the base class's own load step runs.
            ContextManager.DeskHandler.LoadAvailableDesks();
            base.loadProject();
        }

    }
}
