/*
 * Tests the import dialog's checks on its own, with nothing imported. Each test gets a new dialog
 * that is shown and already lists one file. The Accept cases each break one setting, click Accept
 * and compare the message that Dialogs.MessageOf reports.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LidarReader.Tests
{
    /// <summary>The import dialog's own rules, before anything is imported.</summary>
    public class ImportDialogTests : System.IDisposable
    {
        private readonly frmLidarImport _frm = new frmLidarImport();

        public ImportDialogTests()
        {
            // PerformClick raises Click only on a button that can be selected, which needs the
            // form to be visible.
            _frm.Show();
            // Listing one file passes the empty-list check, so the other checks can be reached.
            // The "no file" case clears the list again.
            _frm.lstFiles.Items.Add("tile.las");
        }

        public void Dispose()
        {
            _frm.Dispose();
        }

        private void ClickButton(string name)
        {
            ((Button)_frm.Controls.Find(name, true).Single()).PerformClick();
        }

        [Theory]
        [InlineData("no file", "Please select LAS files to continue.")]
        [InlineData("new location without a folder", "Please select an output location to continue.")]
        [InlineData("", "Decimation value must be greater than zero to continue.")]
        [InlineData("0", "Decimation value must be greater than zero to continue.")]
        [InlineData("2.5", "Decimation value must be greater than zero to continue.")]
        public void AcceptRefusesWithAMessage(string setting, string message)
        {
            if (setting == "no file")
            {
                ClickButton("btnClear");
            }
            else if (setting == "new location without a folder")
            {
                _frm.rdoNewLoc.Checked = true;
            }
            else
            {
                // An empty text, zero and a non-integer such as 2.5 are all refused with the same
                // message.
                _frm.txtDecimate.Text = setting;
            }

            Assert.Equal(message, Dialogs.MessageOf(() => ClickButton("btnAccept")));
            // A result other than OK keeps the dialog open.
            Assert.NotEqual(DialogResult.OK, _frm.DialogResult);
        }

        [Fact]
        public void RemoveFilesRemovesEverySelectedFile()
        {
            // The list is now tile.las, b, c, d at indices 0 to 3. Removing 0, 2 and 3 leaves only
            // b.las, which also shows that the list keeps several selections at once.
            _frm.lstFiles.Items.AddRange(new object[] { "b.las", "c.las", "d.las" });
            _frm.lstFiles.SetSelected(0, true);
            _frm.lstFiles.SetSelected(2, true);
            _frm.lstFiles.SetSelected(3, true);

            ClickButton("btnRemoveFiles");

            Assert.Equal(new object[] { "b.las" }, _frm.lstFiles.Items.Cast<object>());
        }
    }
}
