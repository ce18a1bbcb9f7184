using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BrareVia.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensWithTitleSearchTypesAndRememberedFolder()
        {
            using (var form = new FormMain())
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal("BrareVia 2.1.7", form.Text);
                Assert.NotNull(form.Icon);
                var types = (ComboBox)form.Controls.Find("cbSearchType", true)[0];
                Assert.Equal(new object[] { "Fiscal Rcepits", "Cancelled Recepits", "Non-fiscal Documents", "Reports" }, types.Items.Cast<object>().ToArray());
                Assert.Equal(Properties.Settings.Default.Folder, form.Controls.Find("tbFolder", true)[0].Text);
                form.Close();
            }
        }
    }
}
