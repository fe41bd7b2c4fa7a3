/*
 * Starts the desk program in separate AppDomains and gives tests helpers that drive the desk list
 * and the desk forms. Each Mode field creates a domain, starts the program in it through a Domain
 * proxy, and keeps that proxy so tests can run further checks there with Run. The Desks helpers
 * read the ContextManager state of whichever domain runs them. Parallel test runs are off for the
 * assembly, so checks against these shared domains run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LiveForm;
using SoftDesk;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SoftDesk.Tests
{
    /// <summary>
    /// ContextManager takes each singleton once per process, so each mode runs in an AppDomain of its own,
    /// started once the way its program starts it.
    /// </summary>
    public static class Mode
    {
        /// <summary>
        /// Mode has no static constructor and its type initializer sets both fields, so the first
        /// read of either field creates and starts both domains.
        /// </summary>
        public static readonly Domain Standalone = Make("standalone", () =>
        {
            ContextManager.Mode = ESoftDeskMode.Standalone;
            PluginHandler pluginHandler = new PluginHandler();
            foreach (Type type in typeof(Fader).Assembly.GetTypes())
                pluginHandler.scanNewType(type);
            new DeskHandlerForm().Show();
        });

        public static readonly Domain Plugin = Make("plugin", () =>
        {
            Lumos.GUI.Resource.ResourceManager.getInstance().Folder = Desks.TempPath();
            Form main = Lumos.GUI.WindowManager.getInstance().MainFormWindow;
            SoftpultGuiPlugin plugin = new SoftpultGuiPlugin();
            plugin.initialize();
            plugin.startup();
            main.Show();
        });

        private static Domain Make(string name, CrossAppDomainDelegate start)
        {
            AppDomain domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
            // The Domain object lives in the new domain and runner is only a proxy to it, so Run
            // and the delegate it gets execute over there.
            Domain runner = (Domain)domain.CreateInstanceAndUnwrap(typeof(Domain).Assembly.FullName, typeof(Domain).FullName);
            runner.Run(start);
            return runner;
        }
    }

    public class Domain : MarshalByRefObject
    {
        /// <summary>Runs a check in this domain; xunit's failures don't cross domains, so their text does.</summary>
        public void Run(CrossAppDomainDelegate check)
        {
            try
            {
                check();
            }
            catch (Exception e)
            {
                // Only e.ToString() crosses back, so a caller sees a plain Exception, with the
                // original type, message and stack only in its text.
                throw new Exception(e.ToString());
            }
        }
    }

    /// <summary>What the user does with the desk list and on a desk, inside a domain.</summary>
    public static class Desks
    {
        public static DataGridView List
        {
            get { return ContextManager.DeskHandlerForm.dGV_AvailableDesks; }
        }

        public static string TempPath()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }

        public static void Clear()
        {
            // The loop runs while rows remain, so it ends only if each DeleteDesk removes the
            // selected row.
            while (List.Rows.Count > 0)
            {
                Select(0);
                ContextManager.DeskHandler.DeleteDesk();
            }
        }

        public static void Select(int row)
        {
            List.Rows[row].Selected = true;
        }

        public static SoftDeskForm Form(int row)
        {
            // Reads DeskHandler's private myAvailableDesks by reflection, keyed by the row's Tag
            // string. A renamed field makes GetField return null, and this then throws.
            FieldInfo desks = typeof(DeskHandler).GetField("myAvailableDesks", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((Dictionary<string, DeskHandlerHelper>)desks.GetValue(ContextManager.DeskHandler))[(string)List.Rows[row].Tag].Form;
        }

        public static LiveFormPanel Panel(SoftDeskForm desk)
        {
            return (LiveFormPanel)desk.Controls.Find("liveFormPanel1", true)[0];
        }

        /// <summary>Adds a desk, names it and places faders from its tool strip, as in design mode.</summary>
        public static SoftDeskForm Add(string name, int faders)
        {
            ContextManager.DeskHandler.AddDesk();
            // The last grid row is taken as the new desk, so AddDesk has to append its row at the
            // end.
            SoftDeskForm desk = Form(List.Rows.Count - 1);
            Panel(desk).Text = name;
            ToolStrip menu = (ToolStrip)desk.Controls.Find("liveFormToolStripMenu1", true)[0];
            // Each pass clicks the button whose text is Fader; Single throws if there is no such
            // button or more than one.
            for (int i = 0; i < faders; i++)
                menu.Items.OfType<ToolStripButton>().Single(b => b.Text == "Fader").PerformClick();
            return desk;
        }

        public static Fader[] Faders(SoftDeskForm desk)
        {
            return Panel(desk).Controls.OfType<Fader>().ToArray();
        }

        public static string[] Names()
        {
            return List.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }
    }
}
