/*
 * A softdesk control that shows a vertical 0–255 track bar under a caption label. It reports moves
 * of the bar through ControlValueChanged and caption changes through PropertyChanged, and it reads
 * and writes its value as a boxed int.
 */
using System;
using System.Windows.Forms;
using org.dmxc.lumos.Kernel.Input;

namespace SoftDesk
{
    /// <summary>
    /// The plainest softdesk control: a vertical fader from 0 to 255 under its visible name.
    /// </summary>
    public class Fader : UserControl, ISoftpultControl
    {
        private readonly Label myLabel = new Label();
        private readonly TrackBar myTrackBar = new TrackBar();

        public event EventHandler ControlValueChanged;
        public event PropertyChanged PropertyChanged;

        public Fader()
        {
            myLabel.Dock = DockStyle.Top;
            myLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            myLabel.Text = "Fader";
            myTrackBar.Dock = DockStyle.Fill;
            myTrackBar.Orientation = Orientation.Vertical;
            myTrackBar.Maximum = 255;
            myTrackBar.TickFrequency = 16;
            myTrackBar.ValueChanged += myTrackBar_ValueChanged;
            // The fill-docked track bar is added before the label because WinForms docks the
            // last-added control first, so the label takes the top strip and the bar fills what
            // remains.
            Controls.Add(myTrackBar);
            Controls.Add(myLabel);
            Size = new System.Drawing.Size(60, 180);
        }

        public string GUID
        {
            get { return "{6C1E7A52-3F0B-4C9E-9D8A-2B5F41E7C0D3}"; }
        }

        public string VisibleName
        {
            get { return myLabel.Text; }
            set
            {
                // PropertyChanged is raised even when the new text equals the old one.
                myLabel.Text = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, "VisibleName");
            }
        }

        public EInputChannelType ValueType
        {
            get { return EInputChannelType.NUMERIC; }
        }

        public object ControlValue
        {
            get { return myTrackBar.Value; }
            // Any convertible value is accepted. The TrackBar throws outside 0..255, and an
            // in-range change reaches ControlValueChanged through the handler below.
            set { myTrackBar.Value = Convert.ToInt32(value); }
        }

        private void myTrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (ControlValueChanged != null)
                ControlValueChanged(this, EventArgs.Empty);
        }
    }
}
