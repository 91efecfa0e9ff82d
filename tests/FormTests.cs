/*
 * Checks that the main window fills its fields from the settings saved under LastRun, and that the
 * about box opens with its icon.
 */
using System.Windows.Forms;
using Xunit;

// The tests share Global's settings and the saved LastRun values, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obtelin.TranslateSQL.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Find searches nested controls too; a name with no match leaves an empty array, so the
        /// [0] throws instead of returning a value.
        /// </summary>
        private static string Field(Form form, string name)
        {
            return form.Controls.Find(name, true)[0].Text;
        }

        [Fact]
        public void MainWindowStartsWithTheLastRunsFields()
        {
            // The settings are saved before FormMain is built because the asserts read its fields
            // straight after construction, without the form ever being shown.
            Global.SaveSetting("LastRun", "Net8", "localhost");
            Global.SaveSetting("LastRun", "Schema", "test1");
            Global.SaveSetting("LastRun", "OutputFile", "/tmp/test1.sql");
            Global.SaveSetting("LastRun", "IdentityColumns", "order_item.order_id");
            Global.SaveSetting("LastRun", "ConvertNumbers", true);

            using (FormMain form = new FormMain())
            {
                Assert.Equal("localhost", Field(form, "txtNet8"));
                Assert.Equal("test1", Field(form, "txtSchema"));
                Assert.Equal("/tmp/test1.sql", Field(form, "txtOutputFile"));
                Assert.Equal("order_item.order_id", Field(form, "txtIdentity"));
                Assert.True(((CheckBox) form.Controls.Find("chkConvertNumbers", true)[0]).Checked);
            }
        }

        [Fact]
        public void AboutBoxOpensWithItsIcon()
        {
            using (FormAbout form = new FormAbout())
            {
                form.Show();
                Assert.True(form.Visible);
                // Checking the width of 16 proves the icon was loaded at its size, not merely that
                // some icon is set.
                Assert.Equal(16, form.Icon.Width);
            }
        }
    }
}
