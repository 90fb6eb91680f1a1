/*
 * Drives the ELOS form through Window on one thread, with a fresh form for each test. A timer
 * answers the folder dialog that a folder button opens, and the test button is run on blank
 * fields. Each test disposes its window, so no form outlives its test.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Two forms built on two threads crash libgdiplus under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ELOS.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Clicks the button while a timer drives the folder dialog that it opens: the Personal
        /// folder is chosen and the dialog closed with the given button.
        /// </summary>
        static void ChooseFolder(Window window, string button, string dialogButton)
        {
            // A Windows Forms timer ticks on this thread's message loop, so its handler can run
            // only while Click below is pumping messages, such as inside the dialog's modal loop.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "Browse For Folder");
                if (dialog == null)
                {
                    // The dialog may not be open yet on this tick; a later tick tries again.
                    return;
                }
                // Stopped before the click, so no later tick acts on the dialog again while it
                // closes.
                timer.Stop();
                TreeView tree = dialog.Controls.OfType<TreeView>().Single();
                // Single throws unless exactly one child of the first root node is named Personal.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(node => node.Text == "Personal");
                dialog.Controls.OfType<Button>().Single(control => control.Text == dialogButton).PerformClick();
            };
            timer.Start();
            window.Click(button);
            // Disposed once Click returns, whether or not the dialog was found.
            timer.Dispose();
        }

        [Fact]
        public void Opens()
        {
            using (Window window = new Window())
            {
                Assert.True(window.Control<Button>("test").Visible);
                Assert.False(window.Control<Button>("Correct").Visible);
            }
        }

        [Theory]
        [InlineData("Choosefolder1", "ELOArchive")]
        [InlineData("Choosefolder2", "ELOGobal")]
        public void ChooseFolderFillsTheField(string button, string field)
        {
            using (Window window = new Window())
            {
                ChooseFolder(window, button, "OK");
                // Choosing Personal must put that special folder's full path in the field paired
                // with the button.
                Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), window.Control<TextBox>(field).Text);
            }
        }

        [Fact]
        public void CancelledFolderLeavesTheField()
        {
            using (Window window = new Window())
            {
                window.Control<TextBox>("ELOArchive").Text = "/srv/archive";
                ChooseFolder(window, "Choosefolder1", "Cancel");
                // Cancel must leave the earlier text as it was.
                Assert.Equal("/srv/archive", window.Control<TextBox>("ELOArchive").Text);
            }
        }

        [Fact]
        public void TestWithBlankFieldsNamesEachOne()
        {
            using (Window window = new Window())
            {
                window.Click("test");
                Assert.Equal("Error no group selected", window.Control<TextBox>("ELOAdmin").Text);
                Assert.Equal("Error no group selected", window.Control<TextBox>("ELOUser").Text);
                Assert.Equal("Error no folder selected", window.Control<TextBox>("ELOArchive").Text);
                Assert.Equal("Error no folder selected", window.Control<TextBox>("ELOGobal").Text);
                // Only the two group errors reach the output list; the folder errors show only in
                // their fields.
                Assert.Equal(new[] { "Error in selecting admin-group.", "Please select group via the group-list.", "Error in selecting user-group.", "Please select group via the group-list." }, window.Output);
            }
        }
    }
}
