// Replacement for the LiveForm library, which no registry serves: a panel that places, lists, removes,
// saves and restores controls in design mode, and the tool strip that drives it. Only the members the
// project uses, and those the two need of each other.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LiveForm
{
    public interface ILiveFormControl
    {
        string GUID { get; }
        string Name { get; set; }
        string VisibleName { get; set; }
    }

    public delegate void LiveFormControlChanged(LiveFormPanel sender, ILiveFormControl control);

    public interface ILiveFormPanel
    {
        event LiveFormControlChanged ControlAdded;
        event LiveFormControlChanged ControlRemoved;
    }

    /// <summary>One control as LiveFormPanel.Save stores it.</summary>
    [Serializable]
    public class LiveFormControlData
    {
        public readonly string Type;
        public readonly string Name;
        public readonly Rectangle Bounds;
        public readonly string VisibleName;

        public LiveFormControlData(string type, string name, Rectangle bounds, string visibleName)
        {
            Type = type;
            Name = name;
            Bounds = bounds;
            VisibleName = visibleName;
        }
    }

    public class LiveFormPanel : Panel, ILiveFormPanel
    {
        private const int Spacing = 10;
        private readonly List<Type> myRegisteredControls = new List<Type>();
        private bool myDesignmode;
        private LiveFormControlChanged myControlAdded;
        private LiveFormControlChanged myControlRemoved;

        public event EventHandler DesignmodeChanged;

        event LiveFormControlChanged ILiveFormPanel.ControlAdded
        {
            add { myControlAdded += value; }
            remove { myControlAdded -= value; }
        }

        event LiveFormControlChanged ILiveFormPanel.ControlRemoved
        {
            add { myControlRemoved += value; }
            remove { myControlRemoved -= value; }
        }

        public bool Designmode
        {
            get { return myDesignmode; }
            set
            {
                if (myDesignmode == value) return;
                myDesignmode = value;
                if (DesignmodeChanged != null) DesignmodeChanged(this, EventArgs.Empty);
            }
        }

        public IList<Type> RegisteredControls
        {
            get { return myRegisteredControls.AsReadOnly(); }
        }

        public void RegisterControls(List<Type> controls)
        {
            foreach (Type type in controls)
                if (!myRegisteredControls.Contains(type)) myRegisteredControls.Add(type);
        }

        /// <summary>Places a new control of a registered type right of the others, under a name unique on the panel.</summary>
        public Control PlaceControl(Type type)
        {
            if (!myDesignmode || !myRegisteredControls.Contains(type)) return null;
            Control control = (Control)Activator.CreateInstance(type);
            int number = 1;
            while (Controls.ContainsKey(type.Name + number)) number++;
            control.Name = type.Name + number;
            int left = Spacing;
            foreach (Control other in Controls) left = Math.Max(left, other.Right + Spacing);
            control.Location = new Point(left, Spacing);
            AddLiveControl(control);
            return control;
        }

        public void RemoveControl(Control control)
        {
            Controls.Remove(control);
            if (myControlRemoved != null) myControlRemoved(this, (ILiveFormControl)control);
            control.Dispose();
        }

        public ArrayList Save()
        {
            ArrayList data = new ArrayList();
            data.Add(Text);
            foreach (Control control in Controls)
                data.Add(new LiveFormControlData(control.GetType().AssemblyQualifiedName, control.Name, control.Bounds,
                                                 ((ILiveFormControl)control).VisibleName));
            return data;
        }

        public void Restore(ArrayList data)
        {
            if (data == null) return;
            while (Controls.Count > 0) RemoveControl(Controls[0]);
            Text = (string)data[0];
            for (int i = 1; i < data.Count; i++)
            {
                LiveFormControlData entry = (LiveFormControlData)data[i];
                Control control = (Control)Activator.CreateInstance(myRegisteredControls.Find(t => t.AssemblyQualifiedName == entry.Type));
                control.Name = entry.Name;
                control.Bounds = entry.Bounds;
                ((ILiveFormControl)control).VisibleName = entry.VisibleName;
                AddLiveControl(control);
            }
        }

        private void AddLiveControl(Control control)
        {
            Controls.Add(control);
            if (myControlAdded != null) myControlAdded(this, (ILiveFormControl)control);
        }
    }

    /// <summary>
    /// Shows itself while its panel is in design mode: the desk's name, a button per registered control
    /// type that places one, and the selected control's visible name and removal.
    /// </summary>
    public class LiveFormToolStripMenu : ToolStrip
    {
        private LiveFormPanel myPanel;
        private readonly ToolStripTextBox myDeskName = new ToolStripTextBox { ToolTipText = "desk name" };
        private readonly ToolStripComboBox myControls =
            new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "selected control" };
        private readonly ToolStripTextBox myVisibleName = new ToolStripTextBox { ToolTipText = "visible name" };
        private readonly ToolStripButton myRemove = new ToolStripButton("remove");
        private readonly List<ToolStripItem> myTypeButtons = new List<ToolStripItem>();

        public bool SbCopySizeChecked { get; set; }
        public bool SmItAutoAlignChecked { get; set; }
        public string StbGridSizeText { get; set; }

        public LiveFormToolStripMenu()
        {
            // The text boxes open from buttons: hosted in a strip that starts hidden, Mono lays them out empty.
            ToolStripDropDownButton deskName = new ToolStripDropDownButton("desk name");
            deskName.DropDownItems.Add(myDeskName);
            ToolStripDropDownButton visibleName = new ToolStripDropDownButton("visible name");
            visibleName.DropDownItems.Add(myVisibleName);
            Items.AddRange(new ToolStripItem[] { deskName, new ToolStripSeparator(), myControls, visibleName, myRemove, new ToolStripSeparator() });
            myDeskName.TextChanged += delegate { myPanel.Text = myDeskName.Text; };
            myControls.SelectedIndexChanged += delegate
            {
                myVisibleName.Text = SelectedControl == null ? "" : ((ILiveFormControl)SelectedControl).VisibleName;
            };
            myVisibleName.TextChanged += delegate
            {
                if (SelectedControl != null) ((ILiveFormControl)SelectedControl).VisibleName = myVisibleName.Text;
            };
            myRemove.Click += delegate
            {
                if (SelectedControl != null) myPanel.RemoveControl(SelectedControl);
            };
        }

        private Control SelectedControl
        {
            get { return myControls.SelectedItem == null ? null : myPanel.Controls[(string)myControls.SelectedItem]; }
        }

        public void RegisterPanel(LiveFormPanel panel)
        {
            myPanel = panel;
            panel.DesignmodeChanged += delegate
            {
                myDeskName.Text = panel.Text;
                Visible = panel.Designmode;
            };
            ILiveFormPanel livePanel = panel;
            livePanel.ControlAdded += delegate(LiveFormPanel sender, ILiveFormControl control) { ListControls(control.Name); };
            livePanel.ControlRemoved += delegate { ListControls(null); };
        }

        public void CreateMenuButtons()
        {
            foreach (ToolStripItem button in myTypeButtons) Items.Remove(button);
            myTypeButtons.Clear();
            foreach (Type type in myPanel.RegisteredControls)
            {
                Type placed = type;
                myTypeButtons.Add(new ToolStripButton(type.Name, null, delegate { myPanel.PlaceControl(placed); }));
            }
            Items.AddRange(myTypeButtons.ToArray());
        }

        private void ListControls(string selected)
        {
            myControls.Items.Clear();
            foreach (Control control in myPanel.Controls) myControls.Items.Add(control.Name);
            myControls.SelectedItem = selected;
            if (selected == null) myVisibleName.Text = "";
        }
    }
}
