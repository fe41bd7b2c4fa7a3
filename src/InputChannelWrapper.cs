/*
 * Exposes one softpult control as a kernel input channel. Reads and writes of the channel value go
 * straight to the control. Control value changes raise the channel's change notification, and a
 * change of the control's visible name raises a metadata notification.
 */
using System;
using LiveForm;
using org.dmxc.lumos.Kernel.Input;

namespace SoftDesk
{
    public class InputChannelWrapper : AbstractInputChannel
    {
        private readonly ISoftpultControl _control;

        private EInputChannelType _type;

        public InputChannelWrapper(IInputLayer parent, ISoftpultControl control, EInputChannelType type) : base(control.Name, parent)
        {
            _control = control;
            // Both handlers are attached once here, so the control's events drive every channel
            // notification.
            _control.ControlValueChanged += _control_ControlValueChanged;
            _control.PropertyChanged += _control_PropertyChanged;

            _type = type;
        }

        private void _control_PropertyChanged(ISoftpultControl control, string property)
        {
            switch (property)
            {
                // Only VisibleName raises a metadata change because Metadata shows it; any other
                // property name is ignored.
                case "VisibleName" :
                    OnMetadataChanged();
                    break;
            }
        }

        private void _control_ControlValueChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        public override object ChannelValue
        {
            get
            {
                return _control.ControlValue;
            }
            set
            {
                _control.ControlValue = value;
            }
        }

        public override InputChannelMetadata Metadata
        {
            // A new metadata object is built on each read, so it always carries the control's
            // current VisibleName. The ID pairs the parent layer's ID with the control's Name.
            get { return new InputChannelMetadata(new InputChannelID(ParentLayer.ID, _control.Name), _control.ValueType, _control.VisibleName); }
        }

        protected override EInputChannelType ChannelType
        {
            get { return _type; }
        }
    }
}
