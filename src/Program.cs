/*
 * Standalone entry point: it fixes the mode, has a PluginHandler scan every type in this assembly,
 * then runs the desk list form.
 */
using System;
using System.Windows.Forms;
using org.dmxc.lumos;

namespace SoftDesk
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // This must come before the form is built, because the form's constructor reads the
            // mode.
            ContextManager.Mode = ESoftDeskMode.Standalone;
            PluginHandler pluginHandler = new PluginHandler();
            foreach (Type type in typeof(Program).Assembly.GetTypes())
                pluginHandler.scanNewType(type);
            Application.Run(new DeskHandlerForm());
        }
    }
}
