using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SoftDesk.Tests
{
    public class StandaloneTests
    {
        [Fact]
        public void DesksWindowShowsItsListAndTheStandaloneToolbar()
        {
            Mode.Standalone.Run(() =>
            {
                Form window = ContextManager.DeskHandlerForm;
                Assert.True(window.Visible);
                Assert.Equal(new[] { "Desk", "Designmode" }, Desks.List.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.True(window.Controls.Find("tS_AvailableForms", true)[0].Visible);
            });
        }
    }
}
