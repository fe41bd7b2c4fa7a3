/*
 * Dockable tool window that wraps a LiveFormPanel holding the desk's controls, with a menu bound
 * to that panel. The constructor registers the plugin's control types; in plugin mode it also
 * creates and registers an input layer and forwards the panel's control add and remove events to
 * it. Two text handlers keep the window text, tab text and panel text equal, each copying only
 * when they differ, which stops them re-triggering each other. Closing is cancelled and turned
 * into Hide, which clears design mode and sets the hidden flag that DeskHandler checks before
 * showing the form again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using LiveForm;
using Lumos.GUI.Input;
using org.dmxc.lumos.Kernel.Input;


namespace SoftDesk
{
    public partial class SoftDeskForm : Lumos.GUI.BaseWindow.ToolWindow
    {
        /// <summary>
        /// Key of this desk in DeskHandler's dictionary and in the grid row Tag.
        /// </summary>
        public readonly string GUID;

        /// <summary>
        /// Starts true, so a newly created form counts as hidden and is shown on first use.
        /// </summary>
        private bool myIsReallyHidden = true;
        /// <summary>
        /// Only created in plugin mode; otherwise it stays null.
        /// </summary>
        private SoftDeskInputLayer myInputLayer = null;

        public event EventHandler DesignmodeChanged;
        public event DeskControlsChangedEvent DeskControlAdded;
        public event DeskControlsChangedEvent DeskControlRemoved;

        public SoftDeskForm(string GUID)
        {
            InitializeComponent();
            this.GUID = GUID;

            liveFormToolStripMenu1.RegisterPanel(liveFormPanel1);
            // Going through ILiveFormPanel makes ControlAdded and ControlRemoved bind to the
            // interface's LiveFormControlChanged events, whose delegate type differs from the
            // Control events of the same names.
            ILiveFormPanel livePanel = liveFormPanel1;

            liveFormPanel1.RegisterControls(ContextManager.PluginHandler.RegisteredControls.Values.ToList());
            liveFormToolStripMenu1.CreateMenuButtons();

            if (ContextManager.Mode == ESoftDeskMode.LumosPlugin)
            {
                // The layer takes the window text current at construction; LiveForm_TextChanged
                // later keeps its Name in step.
                myInputLayer = new SoftDeskInputLayer(this.GUID, this.Text);
                InputLayerManager.getInstance().registerInputLayer(myInputLayer);
                livePanel.ControlAdded += new LiveFormControlChanged(myInputLayer.AddControl);
                livePanel.ControlRemoved += new LiveFormControlChanged(myInputLayer.RemoveControl);
            }

            liveFormPanel1.TextChanged += LiveForm_TextChanged;
            this.TextChanged += SoftDesk_TextChanged;
            // Raises TextChanged once so the panel and tab take the window's initial text.
            this.OnTextChanged(EventArgs.Empty);
        }

        private void SoftDesk_TextChanged(object sender, EventArgs e)
        {
            if (liveFormPanel1.Text != this.Text)
            {
                liveFormPanel1.Text = this.Text;
                this.TabText = liveFormPanel1.Text;
            }
        }

        /// <summary>
        /// Text entered on the panel flows to the window, tab and input layer name. The inequality
        /// check stops SoftDesk_TextChanged from echoing it back.
        /// </summary>
        private void LiveForm_TextChanged(object sender, EventArgs e)
        {
            if (this.Text != liveFormPanel1.Text)
            {
                if (myInputLayer != null) myInputLayer.Name = liveFormPanel1.Text;
                this.Text = liveFormPanel1.Text;
                this.TabText = liveFormPanel1.Text;
                this.Refresh();
            }
        }

        protected virtual void OnDesignmode_Changed()
        {
            EventHandler handler = DesignmodeChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public virtual void OnControl_Added(IInputChannel control)
        {
            DeskControlsChangedEvent handler = DeskControlAdded;
            if (handler != null)
                handler(this, control);
        }

        public virtual void OnControl_Removed(IInputChannel control)
        {
            DeskControlsChangedEvent handler = DeskControlRemoved;
            if (handler != null)
                handler(this, control);
        }

        public bool IsReallyHidden
        {
            get { return myIsReallyHidden; }
        }

        public bool Designmode
        {
            get { return liveFormPanel1.Designmode; }
            set { liveFormPanel1.Designmode = value; }
        }

        public ArrayList Save()
        {
            return liveFormPanel1.Save();
        }

        public void Restore(ArrayList Data)
        {
            liveFormPanel1.Restore(Data);
        }

        public void RegisterControls(List<Type> Controls)
        {
            liveFormPanel1.RegisterControls(Controls);
            liveFormToolStripMenu1.CreateMenuButtons();
        }

        /// <summary>
        /// Cancelling the close keeps the form alive for reuse; only Dispose, as in DeleteDesk,
        /// really ends it.
        /// </summary>
        private void SoftDesk_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
            myIsReallyHidden = true;
        }

        /// <summary>
        /// Hides the base method, so it runs only when called through a SoftDeskForm reference.
        /// Design mode is turned off before hiding.
        /// </summary>
        public new void Hide()
        {
            Designmode = false;
            base.Hide();
            this.Visible = false;
            myIsReallyHidden = true;
        }

        private void liveFormPanel1_DesignmodeChanged(object sender, EventArgs e)
        {
            OnDesignmode_Changed();
        }

        /// <summary>
        /// Docking into the Hidden state goes through Hide, so design mode is cleared there too.
        /// </summary>
        private void SoftDesk_DockStateChanged(object sender, EventArgs e)
        {
            if (this.DockState == DockState.Hidden) Hide();
        }

        public void DeregisterInputLayer()
        {
            InputLayerManager.getInstance().deregisterInputLayer(myInputLayer);
        }
    }
}
