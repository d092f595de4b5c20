/*
 * Checks the console's cloud site dialogs against the site elements that c.Agent stores. Each test
 * sets OnDialog to fill the dialog's fields in form order and press a button. It then picks a site
 * or calls an update handler and reads the stored properties back with Stored. The cases are
 * Amazon S3 modify and remove, cancelled and accepted Windows Azure credentials, FTP settings with
 * a stopped agent, Ali Yun under zh-CN, and importing a site's datasets.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace DraneVel.Tests
{
    [Collection("console")]
    public class ConsoleSiteTests
    {
        /// <summary>
        /// Returns the value of the named property on the first site element with that name. It
        /// returns null when the site or the property is absent, which tests use to show that
        /// nothing was stored or that a removal worked.
        /// </summary>
        private static string Stored(ConsoleDriver c, string site, string name)
        {
            XElement element = c.Agent.State.Elements("site").FirstOrDefault(s => (string)s.Attribute("name") == site);
            return element == null ? null : element.Elements("property").Where(p => (string)p.Attribute("name") == name).Select(p => (string)p.Attribute("value")).FirstOrDefault();
        }

        [Fact]
        public void AmazonS3ModifyPrefillsStoresAndRemoveClears()
        {
            new ConsoleDriver().Run(c =>
            {
                string prefilled = null;
                // The first field is read before Fill overwrites it, to show the dialog opens with
                // the stored access key.
                c.OnDialog = f => { prefilled = ConsoleDriver.Fields(f)[0].Text; ConsoleDriver.Fill(f, "AKIANEW", "new-secret"); ConsoleDriver.Press(f, "OK"); };
                c.Control<ComboBox>("cbcloudsettings").SelectedItem = "Amazon S3";
                c.Call("btupdatesite_Click");
                Assert.Equal("AKIAEXAMPLE", prefilled);
                Assert.Equal("AKIANEW", Stored(c, "amazons3", "accessKey"));
                Assert.Equal("new-secret", Stored(c, "amazons3", "secretKey"));

                c.Call("btremovesite_Click");
                Assert.Null(Stored(c, "amazons3", "accessKey"));
            });
        }

        [Fact]
        public void CancelledCredentialsAreReportedAndNothingIsStored()
        {
            new ConsoleDriver().Run(c =>
            {
                // No handler is called: choosing Windows Azure in cbcloud is enough to open the
                // credential dialog.
                c.OnDialog = f => ConsoleDriver.Press(f, "Cancel");
                c.Control<ComboBox>("cbcloud").SelectedItem = "Windows Azure Storage";
                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetText("windowsazureaccountarerequired")));
                // After the cancel, the cloud choice falls back to index 0.
                Assert.Equal(0, c.Control<ComboBox>("cbcloud").SelectedIndex);
                Assert.Null(Stored(c, "windowsazure", "accountname"));
            });
        }

        [Fact]
        public void WindowsAzureCredentialsFromTheBackupTabAreStored()
        {
            new ConsoleDriver().Run(c =>
            {
                c.OnDialog = f => { ConsoleDriver.Fill(f, "http", "account1", "key1"); ConsoleDriver.Press(f, "OK"); };
                c.Control<ComboBox>("cbcloud").SelectedItem = "Windows Azure Storage";
                // The three fields are filled in form order: protocol, account name and account
                // key.
                Assert.Equal("http", Stored(c, "windowsazure", "protocol"));
                Assert.Equal("account1", Stored(c, "windowsazure", "accountname"));
                Assert.Equal("key1", Stored(c, "windowsazure", "accountkey"));
            });
        }

        [Fact]
        public void FtpServerSettingsAreStored()
        {
            new ConsoleDriver().Run(c =>
            {
                // Passing null skips the first field, so Fill leaves its text as it was, and the
                // other values go to the fields after it in order.
                c.OnDialog = f => { ConsoleDriver.Fill(f, null, "127.0.0.1", "2121", "ops", "pw", "/backups"); ConsoleDriver.Press(f, "OK"); };
                c.Control<ComboBox>("cbcloudsettings").SelectedItem = "FTP Server";
                c.Call("btupdatesite_Click");
                Assert.Equal("2121", Stored(c, "ftpserver", "port"));
                Assert.Equal("/backups", Stored(c, "ftpserver", "startpath"));
                // The protocol is expected as "ftp" even though the test typed none.
                Assert.Equal("ftp", Stored(c, "ftpserver", "protocol"));

                // Stopping the agent makes the next update fail to send, and that failure must be
                // shown as a message.
                c.Agent.Stop();
                c.Call("btupdatesite_Click");
                Assert.Contains(c.Messages, m => m.Contains(CynoFen.RSResource.GetErrorMessage(BelriVan.RSC_errorcode.con_fail_send_msg)));
            });
        }

        [Fact]
        public void AliYunIsOfferedInChineseAndStoresItsKeys()
        {
            // The zh-CN locale is written into the settings file that the console loads, and the
            // Ali Yun item is chosen under it.
            new ConsoleDriver("zh-CN").Run(c =>
            {
                c.OnDialog = f => { ConsoleDriver.Fill(f, "id1", "key1"); ConsoleDriver.Press(f, "OK"); };
                c.Control<ComboBox>("cbcloudsettings").SelectedItem = "Ali Yun";
                c.Call("btupdatesite_Click");
                Assert.Equal("id1", Stored(c, "aliyun", "accessid"));
                Assert.Equal("key1", Stored(c, "aliyun", "accesskey"));
            });
        }

        [Fact]
        public void ImportAddsTheCheckedDatasetsOfASite()
        {
            new ConsoleDriver().Run(c =>
            {
                c.OnDialog = f =>
                {
                    // Setting the site combo's text fills the grid with that site's datasets.
                    ConsoleDriver.Fields(f).OfType<ComboBox>().First().Text = "Amazon S3";
                    var grid = f.Controls[0].Controls.OfType<DataGridView>().Single();
                    Assert.Equal(new[] { "Documents", "Photos" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value));
                    // Pressing Import before any row is checked must leave the agent with its two
                    // datasets. After the second row, Photos, is checked, Import adds it.
                    ConsoleDriver.Press(f, "Import");
                    Assert.Equal(2, c.Agent.State.Elements("dataset").Count());
                    grid.Rows[1].Cells["Import"].Value = true;
                    ConsoleDriver.Press(f, "Import");
                };
                c.Call("pbImportDataSets_Click");
                // The imported dataset must also appear in the main dataset grid.
                Assert.Contains("Photos", c.Control<DataGridView>("gvdatasets").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["DataSetName"].Value));
            });
        }
    }
}
