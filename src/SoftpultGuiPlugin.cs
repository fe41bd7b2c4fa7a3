/*
 * Hosts the Softdesk plugin in the Lumos GUI. Construction switches ContextManager into plugin
 * mode and creates the desk form. Initialization registers the plugin handler with the assembly
 * scanner, and startup and shutdown add and remove the form as a window.
 */
using Lumos.GUI;
using Lumos.GUI.AssemblyScan;
using Lumos.GUI.BaseWindow;
using Lumos.GUI.Plugin;
using LumosLIB.Kernel.Log;

namespace SoftDesk {
  public class SoftpultGuiPlugin : GuiPluginBase {
    private static readonly ILumosLog log = LumosLogger.getInstance(typeof (SoftpultGuiPlugin));

    private DeskHandlerForm myDeskHandlerForm;
    /// <summary>
    /// Building the handler sets ContextManager.PluginHandler, and field initializers run before
    /// the constructor body, so the handler is published before the mode is set.
    /// </summary>
    private readonly PluginHandler myPluginHandler = new PluginHandler();

    public SoftpultGuiPlugin() : base("{F3A258BD-D5B0-42cd-A484-9A4927005E38}", "Softdesk Plugin") {
      ContextManager.Mode = ESoftDeskMode.LumosPlugin;
      myDeskHandlerForm = new DeskHandlerForm();
    }

    private bool FormVisible {
      get { return (myDeskHandlerForm != null) && myDeskHandlerForm.Visible; }
    }

    protected override void initializePlugin() {
      AssemblyManager.getInstance().registerAssemblyListener(myPluginHandler);
    }

    protected override void startupPlugin() {
      WindowManager.getInstance().AddWindow(myDeskHandlerForm);
    }

    protected override void shutdownPlugin() {
      WindowManager.getInstance().RemoveWindow(myDeskHandlerForm);
    }
  }
}
