// Stand-in for the kernel side of the lighting-control host (input channels, resources, assembly
// scan): a plain replacement that lets the project's code run, with only the members it uses.
using System;

namespace org.dmxc.lumos.Kernel.Input
{
    public enum EInputChannelType
    {
        NUMERIC
    }

    public interface IInputLayer
    {
        string ID { get; }
    }

    public interface IInputChannel
    {
        InputChannelID ID { get; }
        object ChannelValue { get; set; }
        InputChannelMetadata Metadata { get; }
        event EventHandler Changed;
        event EventHandler MetadataChanged;
    }

    public class InputChannelID
    {
        public readonly string LayerID;
        public readonly string ChannelID;

        public InputChannelID(string layerID, string channelID)
        {
            LayerID = layerID;
            ChannelID = channelID;
        }

        public override string ToString()
        {
            return LayerID + "/" + ChannelID;
        }
    }

    public class InputChannelMetadata
    {
        public readonly InputChannelID ID;
        public readonly EInputChannelType Type;
        public readonly string Name;

        public InputChannelMetadata(InputChannelID id, EInputChannelType type, string name)
        {
            ID = id;
            Type = type;
            Name = name;
        }
    }

    public abstract class AbstractInputChannel : IInputChannel
    {
        public event EventHandler Changed;
        public event EventHandler MetadataChanged;

        protected AbstractInputChannel(string name, IInputLayer parent)
        {
            ParentLayer = parent;
            ID = new InputChannelID(parent.ID, name);
        }

        public IInputLayer ParentLayer { get; private set; }
        public InputChannelID ID { get; private set; }
        public abstract object ChannelValue { get; set; }
        public abstract InputChannelMetadata Metadata { get; }
        protected abstract EInputChannelType ChannelType { get; }

        protected void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        protected void OnMetadataChanged()
        {
            if (MetadataChanged != null) MetadataChanged(this, EventArgs.Empty);
        }
    }
}

namespace org.dmxc.lumos.Kernel.Resource
{
    public enum ELumosResourceType
    {
        DATA
    }

    public enum EResourceAccess
    {
        LOCAL
    }

    public enum EResourceType
    {
        DATA
    }

    public class LumosResourceMetadata
    {
        public readonly string Name;

        public LumosResourceMetadata(string name, ELumosResourceType type)
        {
            Name = name;
        }
    }

    public class LumosResource
    {
        public readonly string Name;
        public readonly byte[] RawData;

        public LumosResource(string name, byte[] data)
        {
            Name = name;
            RawData = data;
        }
    }
}

namespace org.dmxc.lumos.Kernel.AssemblyScan
{
    public interface IAssemblyListener
    {
        void scanNewType(Type t);
        void typeRemoved(Type t);
    }
}
