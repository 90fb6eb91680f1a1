/*
 * Runs the form's folder checks and corrections on two fresh temporary folders, whose rules each
 * test writes as SDDL text into the user.elos.acl extended attribute. xUnit builds a new instance
 * for each test, so each test gets its own folders and window, and Dispose removes them
 * afterwards. Test picks the groups, fills both folder fields and clicks test. The findings are
 * read from the output list, and rewritten rules are read back from the attribute.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Mono.Unix.Native;
using Xunit;

namespace ELOS.Tests
{
    /// <summary>
    /// Test ELO security and Correct ELO settings on folders whose rules the test sets in
    /// user.elos.acl, with the groups picked from the directory stand-in.
    /// </summary>
    public sealed class SecurityTests : IDisposable
    {
        const string Admin = GroupTests.AdminSid;
        const string User = GroupTests.UserSid;
        /// <summary>
        /// The three lines written when the archive and the global folder are both set right.
        /// </summary>
        static readonly string[] AllCorrect =
        {
            "CORRECT: ELO arhive has the correct setup.",
            "CORRECT: ELO Gobal-folder has the correct setup for the Admin-group.",
            "CORRECT: ELO Gobal-folder has the correct setup for the User-group.",
        };

        readonly string archive = Folder();
        readonly string global = Folder();
        readonly Window window = new Window();

        /// <summary>
        /// A random name under the temporary folder keeps each test's folders apart from any others
        /// there.
        /// </summary>
        static string Folder()
        {
            return System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        static void SetRules(string folder, string sddl)
        {
            // setxattr returns 0 on success, so the test fails at once where the filesystem
            // refuses the attribute.
            Assert.Equal(0, Syscall.setxattr(folder, "user.elos.acl", Encoding.UTF8.GetBytes(sddl)));
        }

        static string Rules(string folder)
        {
            byte[] sddl;
            // A negative result means the attribute is absent or unreadable.
            Assert.True(Syscall.getxattr(folder, "user.elos.acl", out sddl) >= 0);
            return Encoding.UTF8.GetString(sddl);
        }

        void Test()
        {
            window.PickGroups();
            window.Control<TextBox>("ELOArchive").Text = archive;
            window.Control<TextBox>("ELOGobal").Text = global;
            window.Click("test");
        }

        /// <summary>
        /// The two rows differ only in the order of the entries, so the check must not depend on
        /// it.
        /// </summary>
        [Theory]
        [InlineData("D:(A;OICI;FA;;;" + Admin + ")(A;OICI;0x1200a9;;;" + User + ")")]
        [InlineData("D:(A;OICI;0x1200a9;;;" + User + ")(A;OICI;FA;;;" + Admin + ")")]
        public void FoldersSetRightAreCorrect(string globalRules)
        {
            SetRules(archive, "D:(A;OICI;FA;;;" + Admin + ")");
            SetRules(global, globalRules);
            Test();
            Assert.Equal(AllCorrect, window.Output);
            Assert.False(window.Control<Button>("Correct").Visible);
        }

        [Theory]
        [InlineData(null, "D:(A;OICI;FA;;;" + Admin + ")", "ERROR: The group assigned to the ELO archive is not the selected ELO Admin group.", "ERROR: The group assigned to the ELO Gobal-folder is not the selected ELO user-group.")]
        [InlineData("D:(A;OICI;FA;;;" + Admin + ")", "D:(A;OICI;0x1200a9;;;" + User + ")", "CORRECT: ELO arhive has the correct setup.", "ERROR: The group assigned to the ELO Gobal-folder is not the selected ELO Admin group.")]
        public void MissingRulesAreErrors(string archiveRules, string globalRules, string archiveFinding, string globalFinding)
        {
            // A null row leaves the archive without the attribute, which the folder code reads as
            // having no rules.
            if (archiveRules != null)
            {
                SetRules(archive, archiveRules);
            }
            SetRules(global, globalRules);
            Test();
            Assert.Equal(new[] { archiveFinding, globalFinding }, window.Output);
            // Any error makes the Correct button visible.
            Assert.True(window.Control<Button>("Correct").Visible);
        }

        [Fact]
        public void FoldersSetWrongAreCorrected()
        {
            // The archive's second rule is inherited, the global folder's are explicit.
            SetRules(archive, "D:(A;OICI;FA;;;" + Admin + ")(A;OICIID;FA;;;" + User + ")");
            SetRules(global, "D:(A;OICI;FA;;;" + Admin + ")(A;OICI;FA;;;" + User + ")");
            Test();
            Assert.Equal(new[]
            {
                "ERROR: There are to many groups and users assigned to ELO's archive.",
                "CORRECT: ELO Gobal-folder has the correct setup for the Admin-group.",
                "ERROR: ELO User-group does not have the correct access.",
            }, window.Output);
            Assert.True(window.Control<Button>("Correct").Visible);

            window.Click("Correct");
            // Correcting protects the archive's rules, which drops its inherited User entry and
            // keeps the Admin one.
            Assert.Equal("D:P(A;OICI;FA;;;" + Admin + ")", Rules(archive));
            // The global folder keeps its Admin entry, gets its User entry's rights set to
            // 0x1200a9, and is protected too.
            Assert.Equal("D:P(A;OICI;FA;;;" + Admin + ")(A;OICI;0x1200a9;;;" + User + ")", Rules(global));
            window.Click("test");
            // A second check on the corrected folders finds nothing left to correct.
            Assert.Equal(AllCorrect, window.Output);
            Assert.False(window.Control<Button>("Correct").Visible);
        }

        [Fact]
        public void CorrectWithoutAGroupIsReported()
        {
            string wrong = "D:(A;OICI;FA;;;" + Admin + ")(A;OICI;FA;;;" + User + ")";
            SetRules(archive, wrong);
            SetRules(global, "D:(A;OICI;FA;;;" + Admin + ")(A;OICI;0x1200a9;;;" + User + ")");
            Test();
            // Listing the groups anew leaves none selected, so the admin pick drops its SID.
            window.Click("getGroups");
            window.Click("getAdmin");
            window.Click("Correct");
            // With no admin SID picked, Correct writes a single line and leaves the archive's
            // rules untouched.
            Assert.Single(window.Output);
            Assert.Equal(wrong, Rules(archive));
            Assert.True(window.Control<Button>("Correct").Visible);
        }

        [Fact]
        public void MissingFolderIsReported()
        {
            // Deleting one folder is enough to get the single not-found line instead of any
            // findings.
            System.IO.Directory.Delete(global);
            Test();
            Assert.Equal(new[] { "The folders entered does not exits." }, window.Output);
        }

        public void Dispose()
        {
            window.Dispose();
            System.IO.Directory.Delete(archive);
            // MissingFolderIsReported has already deleted the global folder.
            if (System.IO.Directory.Exists(global))
            {
                System.IO.Directory.Delete(global);
            }
        }
    }
}
