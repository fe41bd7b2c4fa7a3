/*
 * An input layer that exposes desk controls as input channels. Controls implementing
 * ISoftpultControl are wrapped in an InputChannelWrapper when added and are looked up by name when
 * removed. A local list mirrors the channels registered with the base layer.
 */
using System;
using System.Collections.Generic;
using org.dmxc.lumos.Kernel.Input;
using Lumos.GUI.Input;
using LiveForm;
using LumosLIB.Tools;

namespace SoftDesk
{
    class SoftDeskInputLayer : AbstractGUIInputLayer
    {
        readonly List<IInputChannel> channels = new List<IInputChannel>();

        #region ctor

        public SoftDeskInputLayer(string GUID, string Name)
            : base(GUID, Name)
        {
        }
        #endregion ctor

        public void AddControl(LiveFormPanel sender, ILiveFormControl control)
        {
            // Other controls are ignored. Adding the same control twice registers two channels.
            if (ReflectionTools.implementsInterface(control.GetType(), typeof(ISoftpultControl)))
            {
                IInputChannel channel = new InputChannelWrapper(this, (ISoftpultControl)control, ((ISoftpultControl)control).ValueType);
                channels.Add(channel);
                AddInputChannel(channel);
            }
        }

        public void RemoveControl(LiveFormPanel sender, ILiveFormControl control)
        {
            if (ReflectionTools.implementsInterface(control.GetType(), typeof(ISoftpultControl)))
            {
                IInputChannel channel = null;
                // A channel matches when its ID's ChannelID equals the control's Name. Only the
                // first match is removed, and a control with no match changes nothing.
                foreach (IInputChannel c in channels)
                    if (c.ID.ChannelID == control.Name)
                    {
                        channel = c;
                        break;
                    }
                if (channel != null)
                {
                    channels.Remove(channel);
                    RemoveInputChannel(channel);
                }
                
            }
        }
    }
}
