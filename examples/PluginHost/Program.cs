// Example: the plug-in's start. It does the lighting-control host's part and no more, with the host's
// stand-in from stubs/: makes the main window, loads the plug-in, runs it and shuts it down.
using System;
using System.Windows.Forms;
using Lumos.GUI;
using SoftDesk;

namespace PluginHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Form mainWindow = WindowManager.getInstance().MainFormWindow;
            SoftpultGuiPlugin plugin = new SoftpultGuiPlugin();
            plugin.initialize();
            plugin.startup();
            Application.Run(mainWindow);
            plugin.shutdown();
        }
    }
}
