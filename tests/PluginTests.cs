/*
 * Tests the desk plugin inside a running plugin session, with every test's assertions passed to
 * Mode.Plugin.Run. The first test clears the desks partway through, and the others start with
 * Desks.Clear(), so desks left by earlier tests do not leak in. The tests cover fader registration
 * and docking into the main window, a project saving and loading back, the two-way link between a
 * fader and its layer's input channel, and renaming a desk.
 */
using System;
using System.Linq;
using Lumos.GUI;
using Lumos.GUI.Input;
using org.dmxc.lumos.Kernel.Input;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace SoftDesk.Tests
{
    public class PluginTests
    {
        [Fact]
        public void StartedPluginRegistersTheFaderAndDocksTheDesksWindow()
        {
            Mode.Plugin.Run(() =>
            {
                Assert.Equal(typeof(Fader), ContextManager.PluginHandler.RegisteredControls[new Fader().GUID]);
                // A second scan of the already registered Fader type is expected to throw, so each
                // control type is registered once.
                Assert.Throws<Exception>(() => ContextManager.PluginHandler.scanNewType(typeof(Fader)));
                DockPanel dockPanel = WindowManager.getInstance().MainFormWindow.DockPanel;
                Assert.Same(dockPanel, ContextManager.DeskHandlerForm.DockPanel);
                // In plugin mode the available-forms toolbar stays hidden, while the standalone
                // tests expect it to be visible.
                Assert.False(ContextManager.DeskHandlerForm.Controls.Find("tS_AvailableForms", true)[0].Visible);

                Desks.Clear();
                // The second argument is the fader count of the new desk, as the fader counts
                // asserted in the other tests show.
                SoftDeskForm desk = Desks.Add("Float", 0);
                Assert.Same(dockPanel, desk.DockPanel);
                Assert.Equal(DockState.Float, desk.DockState);
                Assert.True(desk.Designmode);
            });
        }

        [Fact]
        public void SavedProjectLoadsBackAndNoSavedDataLoadsNone()
        {
            Mode.Plugin.Run(() =>
            {
                Desks.Clear();
                // Pointing the resource folder at a fresh temp path makes the first loadProject
                // find no saved desks.
                Lumos.GUI.Resource.ResourceManager.getInstance().Folder = Desks.TempPath();
                WindowManager.getInstance().loadProject();
                Assert.Empty(Desks.Names());

                Desks.Add("Front", 2);
                Desks.Add("Back", 1);
                WindowManager.getInstance().saveProject();
                Desks.Clear();
                WindowManager.getInstance().loadProject();
                Assert.Equal(new[] { "Front", "Back" }, Desks.Names());
                // Rows 0 and 1 come back in saving order, so Front keeps 2 faders and Back keeps
                // 1.
                Assert.Equal(new[] { 2, 1 }, new[] { 0, 1 }.Select(row => Desks.Faders(Desks.Form(row)).Length));
            });
        }

        [Fact]
        public void FaderIsAnInputChannelOfItsDeskLayer()
        {
            Mode.Plugin.Run(() =>
            {
                Desks.Clear();
                SoftDeskForm desk = Desks.Add("Channels", 1);
                // The desk's input layer is found by its ID, which equals the desk's GUID.
                AbstractGUIInputLayer layer = InputLayerManager.getInstance().Layers.Single(l => l.ID == desk.GUID);
                Fader fader = Desks.Faders(desk).Single();
                IInputChannel channel = layer.InputChannels.Single();
                Assert.Equal(fader.Name, channel.ID.ChannelID);

                int changes = 0;
                // The fader write and the channel write each raise Changed, which gives the count
                // of 2 asserted below.
                channel.Changed += delegate { changes++; };
                fader.ControlValue = 100;
                Assert.Equal(100, channel.ChannelValue);
                channel.ChannelValue = 42;
                Assert.Equal(42, fader.ControlValue);
                Assert.Equal(2, changes);
                fader.VisibleName = "Dimmer";
                Assert.Equal("Dimmer", channel.Metadata.Name);

                // Removing the fader from its panel must drop its channel. Deleting the selected
                // desk must then drop the whole layer.
                Desks.Panel(desk).RemoveControl(fader);
                Assert.Empty(layer.InputChannels);
                Desks.Select(0);
                ContextManager.DeskHandler.DeleteDesk();
                Assert.DoesNotContain(layer, InputLayerManager.getInstance().Layers);
            });
        }

        [Fact]
        public void RenamedDeskRenamesItsLayerAndRow()
        {
            Mode.Plugin.Run(() =>
            {
                Desks.Clear();
                SoftDeskForm desk = Desks.Add("Before", 0);
                // Setting the panel's Text renames the desk, and both the layer with the desk's
                // GUID and the list row follow.
                Desks.Panel(desk).Text = "After";
                Assert.Equal("After", InputLayerManager.getInstance().Layers.Single(l => l.ID == desk.GUID).Name);
                Assert.Equal(new[] { "After" }, Desks.Names());
            });
        }
    }
}
