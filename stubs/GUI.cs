// Stand-in for the GUI side of the lighting-control host (main window, tool windows, plug-in base,
// input layers, resource store, assembly scan): a plain replacement that lets the project's code run,
// with only the members the project and the host example use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Lumos.GUI.BaseWindow;
using LumosLIB.GUI.Windows;
using LumosLIB.Kernel.Log;
using org.dmxc.lumos.Kernel.AssemblyScan;
using org.dmxc.lumos.Kernel.Input;
using org.dmxc.lumos.Kernel.Resource;

namespace Lumos.GUI.BaseWindow
{
    public class ToolWindow : DockContent
    {
        public MenuType MainFormMenu { get; set; }

        public virtual void saveProject()
        {
        }

        public virtual void loadProject()
        {
        }
    }
}

namespace Lumos.GUI
{
    public class WindowManager
    {
        private static WindowManager instance;
        private readonly List<ToolWindow> myWindows = new List<ToolWindow>();
        private MainForm myMainFormWindow;

        public static WindowManager getInstance()
        {
            return instance ?? (instance = new WindowManager());
        }

        public MainForm MainFormWindow
        {
            get { return myMainFormWindow ?? (myMainFormWindow = new MainForm()); }
        }

        public void AddWindow(ToolWindow window)
        {
            myWindows.Add(window);
            window.Show(MainFormWindow.DockPanel, DockState.DockLeft);
        }

        public void RemoveWindow(ToolWindow window)
        {
            myWindows.Remove(window);
            if (!window.IsDisposed) window.Close();
        }

        public void saveProject()
        {
            foreach (ToolWindow window in myWindows) window.saveProject();
        }

        public void loadProject()
        {
            foreach (ToolWindow window in myWindows) window.loadProject();
        }
    }

    /// <summary>The host's main window: a DockPanel for the tool windows and a menu that loads and saves the project.</summary>
    public class MainForm : Form
    {
        public readonly DockPanel DockPanel =
            new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow, DockLeftPortion = 420, Theme = new StandInTheme() };

        public MainForm()
        {
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem project = new ToolStripMenuItem("Project");
            project.DropDownItems.Add("Load project", null, delegate { WindowManager.getInstance().loadProject(); });
            project.DropDownItems.Add("Save project", null, delegate { WindowManager.getInstance().saveProject(); });
            menu.Items.Add(project);
            Text = "Plug-in host (stand-in)";
            ClientSize = new System.Drawing.Size(900, 600);
            Controls.Add(DockPanel);
            // Mono paints the whole auto-hide strip, so it would hide the docked windows above it.
            foreach (Control control in DockPanel.Controls)
                if (control is AutoHideStripBase) control.SendToBack();
            Controls.Add(menu);
            MainMenuStrip = menu;
        }
    }

    /// <summary>DockPanelSuite holds no public theme: this one takes the factories of its internal default theme.</summary>
    internal class StandInTheme : ThemeBase
    {
        public StandInTheme()
        {
            Type defaultTheme = typeof(ThemeBase).Assembly.GetType("WeifenLuo.WinFormsUI.Docking.DefaultTheme");
            ThemeBase theme = (ThemeBase)Activator.CreateInstance(defaultTheme, true);
            foreach (PropertyInfo property in typeof(DockPanelExtender).GetProperties())
                property.SetValue(Extender, property.GetValue(theme.Extender));
        }
    }
}

namespace Lumos.GUI.Plugin
{
    public abstract class GuiPluginBase
    {
        private static readonly ILumosLog log = LumosLogger.getInstance(typeof(GuiPluginBase));
        private readonly string myName;

        protected GuiPluginBase(string id, string name)
        {
            myName = name + " " + id;
        }

        protected abstract void initializePlugin();
        protected abstract void startupPlugin();
        protected abstract void shutdownPlugin();

        public void initialize()
        {
            log.Info("initialize " + myName);
            initializePlugin();
        }

        public void startup()
        {
            log.Info("start up " + myName);
            startupPlugin();
        }

        public void shutdown()
        {
            log.Info("shut down " + myName);
            shutdownPlugin();
        }
    }
}

namespace Lumos.GUI.Input
{
    public abstract class AbstractGUIInputLayer : IInputLayer
    {
        private readonly List<IInputChannel> myChannels = new List<IInputChannel>();

        public event Action<AbstractGUIInputLayer, IInputChannel> InputChannelAdded;
        public event Action<AbstractGUIInputLayer, IInputChannel> InputChannelRemoved;

        protected AbstractGUIInputLayer(string GUID, string Name)
        {
            ID = GUID;
            this.Name = Name;
        }

        public string ID { get; private set; }
        public string Name { get; set; }

        public IList<IInputChannel> InputChannels
        {
            get { return myChannels.AsReadOnly(); }
        }

        protected void AddInputChannel(IInputChannel channel)
        {
            myChannels.Add(channel);
            if (InputChannelAdded != null) InputChannelAdded(this, channel);
        }

        protected void RemoveInputChannel(IInputChannel channel)
        {
            if (myChannels.Remove(channel) && InputChannelRemoved != null) InputChannelRemoved(this, channel);
        }
    }

    /// <summary>The host's side of the input layers: hears the channels of each registered layer and logs their changes.</summary>
    public class InputLayerManager
    {
        private static readonly ILumosLog log = LumosLogger.getInstance(typeof(InputLayerManager));
        private static InputLayerManager instance;
        private readonly List<AbstractGUIInputLayer> myLayers = new List<AbstractGUIInputLayer>();

        public static InputLayerManager getInstance()
        {
            return instance ?? (instance = new InputLayerManager());
        }

        public IList<AbstractGUIInputLayer> Layers
        {
            get { return myLayers.AsReadOnly(); }
        }

        public void registerInputLayer(AbstractGUIInputLayer layer)
        {
            myLayers.Add(layer);
            layer.InputChannelAdded += Hear;
            layer.InputChannelRemoved += Unhear;
            foreach (IInputChannel channel in layer.InputChannels) Hear(layer, channel);
            log.Info("input layer registered: " + layer.Name);
        }

        public void deregisterInputLayer(AbstractGUIInputLayer layer)
        {
            if (layer == null || !myLayers.Remove(layer)) return;
            layer.InputChannelAdded -= Hear;
            layer.InputChannelRemoved -= Unhear;
            foreach (IInputChannel channel in layer.InputChannels) Unhear(layer, channel);
            log.Info("input layer deregistered: " + layer.Name);
        }

        private void Hear(AbstractGUIInputLayer layer, IInputChannel channel)
        {
            channel.Changed += Channel_Changed;
            channel.MetadataChanged += Channel_MetadataChanged;
            log.Info("channel added to " + layer.Name + ": " + channel.ID);
        }

        private void Unhear(AbstractGUIInputLayer layer, IInputChannel channel)
        {
            channel.Changed -= Channel_Changed;
            channel.MetadataChanged -= Channel_MetadataChanged;
            log.Info("channel removed from " + layer.Name + ": " + channel.ID);
        }

        private void Channel_Changed(object sender, EventArgs e)
        {
            IInputChannel channel = (IInputChannel)sender;
            log.Info("channel " + channel.ID + " = " + channel.ChannelValue);
        }

        private void Channel_MetadataChanged(object sender, EventArgs e)
        {
            IInputChannel channel = (IInputChannel)sender;
            log.Info("channel " + channel.ID + " is named " + channel.Metadata.Name);
        }
    }
}

namespace Lumos.GUI.Resource
{
    /// <summary>The host's resource store: keeps each resource's bytes in a file of its name in Folder.</summary>
    public class ResourceManager
    {
        private static ResourceManager instance;

        public static ResourceManager getInstance()
        {
            return instance ?? (instance = new ResourceManager());
        }

        public string Folder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resources");

        public LumosResource loadResource(EResourceAccess access, EResourceType type, LumosResourceMetadata metadata)
        {
            return new LumosResource(metadata.Name, File.ReadAllBytes(Path.Combine(Folder, metadata.Name)));
        }

        public void saveResource(EResourceType type, LumosResource resource)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(Path.Combine(Folder, resource.Name), resource.RawData);
        }
    }
}

namespace Lumos.GUI.AssemblyScan
{
    /// <summary>The host's assembly scan: hands each listener every type of the loaded assemblies and of those loaded later.</summary>
    public class AssemblyManager
    {
        private static AssemblyManager instance;
        private readonly List<IAssemblyListener> myListeners = new List<IAssemblyListener>();

        private AssemblyManager()
        {
            AppDomain.CurrentDomain.AssemblyLoad += delegate(object sender, AssemblyLoadEventArgs e)
            {
                foreach (IAssemblyListener listener in myListeners) Scan(listener, e.LoadedAssembly);
            };
        }

        public static AssemblyManager getInstance()
        {
            return instance ?? (instance = new AssemblyManager());
        }

        public void registerAssemblyListener(IAssemblyListener listener)
        {
            myListeners.Add(listener);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) Scan(listener, assembly);
        }

        private static void Scan(IAssemblyListener listener, Assembly assembly)
        {
            if (assembly.IsDynamic) return;
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type type in types)
                if (type != null) listener.scanNewType(type);
        }
    }
}
