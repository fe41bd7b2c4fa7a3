using System;
using System.Windows.Forms;
using org.dmxc.lumos.Kernel.Input;
using LiveForm;
using HelperLib;

namespace SoftDesk
{
    public delegate void PropertyChanged(ISoftpultControl control, string property);

    /// <summary>
    /// A panel control that can serve as an input channel, exposing its value and value type.
    /// </summary>
    public interface ISoftpultControl : ILiveFormControl, IAttributes
	{
        /// <summary>
        /// fired when Control.Value has been changed
        /// </summary>
        event EventHandler ControlValueChanged;

        /// <summary>
        /// fired when one of Control's Properties has been changed
        /// </summary>
        event PropertyChanged PropertyChanged;

		/// <summary>
		/// Sets the kind of input channel created for this control.
		/// </summary>
		EInputChannelType ValueType { get; }

		/// <summary>
		/// value of the control
		/// </summary>
		object ControlValue { get; set; }
    }
}
