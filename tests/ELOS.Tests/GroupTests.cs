/*
 * Checks the form's group listing against the LDAP server that Window.PickGroups names at
 * localhost:3890, and the admin and user picks that follow it. The checks include the private SID
 * fields, read through reflection. Error lines are read from the form's output list.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ELOS.Tests
{
    /// <summary>
    /// Get Usergroups and the group picks, against the directory that stubs/ldap/start serves.
    /// </summary>
    public class GroupTests
    {
        // The SIDs that stubs/ldap/groups.ldif holds for Archive Admins and Archive Users.
        internal const string AdminSid = "S-1-5-21-1721254763-462695806-1538882281-1101";
        internal const string UserSid = "S-1-5-21-1721254763-462695806-1538882281-1102";

        [Fact]
        public void GroupsAreListedAndPickedWithTheirSids()
        {
            using (Window window = new Window())
            {
                window.PickGroups();
                // Each name is the first RDN of an entry found, in the order given here.
                Assert.Equal(new[] { "cn=Archive Admins", "cn=Archive Users", "cn=Accounting" }, window.Control<ListBox>("ADGrouplist").Items.Cast<string>());
                Assert.Empty(window.Output);
                Assert.Equal("cn=Archive Admins", window.Control<TextBox>("ELOAdmin").Text);
                Assert.Equal("cn=Archive Users", window.Control<TextBox>("ELOUser").Text);
                // The SID fields hold the text form of the picked groups' SIDs, not their names.
                Assert.Equal(AdminSid, window.Field("ELOAdminSID"));
                Assert.Equal(UserSid, window.Field("ELOUserSID"));
            }
        }

        [Fact]
        public void BlankServerIsAskedFor()
        {
            using (Window window = new Window())
            {
                window.Click("getGroups");
                // With the server field blank, only the prompt is written.
                Assert.Equal(new[] { "Please enter the name on the AD-server" }, window.Output);
            }
        }

        [Fact]
        public void UnreachableServerIsReported()
        {
            using (Window window = new Window())
            {
                // Nothing is expected to answer on this port, unlike 3890.
                window.Control<TextBox>("ADServer").Text = "localhost:3891";
                window.Click("getGroups");
                Assert.Equal(3, window.Output.Length);
                Assert.Equal("The servername entered is not correct or", window.Output[0]);
                Assert.Equal("there is no connection to the server", window.Output[1]);
                // The third line carries the exception's message, which varies, so only its prefix
                // is checked.
                Assert.StartsWith("Message from windows: ", window.Output[2]);
                // A failed listing leaves the group list empty.
                Assert.Empty(window.Control<ListBox>("ADGrouplist").Items);
            }
        }

        [Fact]
        public void PickWithNothingSelectedDropsTheEarlierGroup()
        {
            using (Window window = new Window())
            {
                window.PickGroups();
                // With no item selected, the admin pick below has nothing to take.
                window.Control<ListBox>("ADGrouplist").ClearSelected();
                window.Click("getAdmin");
                Assert.Equal("No group selected.", window.Control<TextBox>("ELOAdmin").Text);

                // "/" exists, so both folder checks pass and only the dropped admin group is
                // reported.
                window.Control<TextBox>("ELOArchive").Text = "/";
                window.Control<TextBox>("ELOGobal").Text = "/";
                window.Click("test");
                // The user group picked earlier still stands, so no user-group error appears.
                Assert.Equal(new[] { "Error in selecting admin-group.", "Please select group via the group-list." }, window.Output);
            }
        }
    }
}
