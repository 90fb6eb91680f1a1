using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;

namespace ELOS
{
    public partial class ELOS : Form
    {
        /// <summary>
        /// Holds one SID string per entry in ADGrouplist, in the same order. The group picked in
        /// the list is matched to its SID by index, so both lists must always be filled and cleared
        /// together.
        /// </summary>
        List<string> SID = new List<string>();
        string ELOAdminSID = "";
        string ELOUserSID = "";
        /// <summary>
        /// Shared index used while copying rules into arrays in test_Click. It is reset to 0 before
        /// every copy.
        /// </summary>
        int count = 0;
        /// <summary>
        /// Result codes from the last test run. Codes 1 to 10 concern the archive folder, 11 to 20
        /// the global folder, and 100 and up mark a passed check. Correct_Click uses these ranges
        /// to decide which folder to rewrite.
        /// </summary>
        List<int> fouls = new List<int>();
        /// <summary>
        /// Set to true when any error code was reported. It decides whether the Correct button is
        /// shown.
        /// </summary>
        bool visibelcorret = false;
        public ELOS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads every group object from the given server into ADGrouplist and records each group's
        /// SID at the same index in SID.
        /// </summary>
        private void getGroups_Click(object sender, EventArgs e)
        {
            listBox1.Items.Clear();


            if (ADServer.TextLength == 0)
            {
                listBox1.Items.Add("Please enter the name on the AD-server");
            }

            else
            {
                try
                {
                    //Clear lists for new data.
                    ADGrouplist.Items.Clear();
                    // SID must be cleared together with ADGrouplist. Otherwise the old SIDs stay
                    // at the front and indexes no longer match the displayed names.
                    SID.Clear();

                    // The server name is used as the LDAP path, so an empty or mistyped name fails
                    // here or during FindAll and lands in the catch below.
                    // The entry, the searcher and the results hold directory handles, so each is
                    // disposed when the groups are read.
                    using (DirectoryEntry entry = new DirectoryEntry("LDAP://" + ADServer.Text))
                    using (DirectorySearcher search = new DirectorySearcher(entry))
                    {
                        search.Filter = "(objectclass=group)";
                        using (SearchResultCollection results = search.FindAll())
                        {
                            foreach (SearchResult res in results)
                            {
                        
                                ADGrouplist.Items.Add(res.GetDirectoryEntry().Name);
                                // objectSid comes back as a binary SID. Converting it to the string form
                                // lets it be compared with IdentityReference values, which are also read
                                // as SecurityIdentifier further on.
                                SID.Add(new SecurityIdentifier((byte[])res.GetDirectoryEntry().Properties["objectSid"][0], 0).Value);
                            }
                        }
                    }
                }
                //Catch for mindful of miss typing
                catch (Exception ex)
                {
                    listBox1.Items.Add("The servername entered is not correct or");
                    listBox1.Items.Add("there is no connection to the server");
                    listBox1.Items.Add("Message from windows: " + ex.Message);
                }
            }

        }
        //For clicking on selected group in list and trensform it to ELO ADMIN
        private void getAdmin_Click(object sender, EventArgs e)
        {
            // With nothing selected, SelectedItem is null and ToString throws, so the catch sets
            // the placeholder text and clears ELOAdminSID, so no SID from an earlier pick stays.
            try
            {
                ELOAdmin.Text = ADGrouplist.SelectedItem.ToString();
                //Find selected indes and check against SID list to get back SID.
                ELOAdminSID = SID[ADGrouplist.SelectedIndex];
            }

            catch  //Minor catch if no items selected in group list
            {
                ELOAdmin.Text = "No group selected.";
                ELOAdminSID = "";
            }
            
        }
        //For clicking on selected group in list and trensform it to ELO User
        private void getUser_Click(object sender, EventArgs e)
        {
            // Same as the admin pick. The catch clears ELOUserSID.
            try
            {
                ELOUser.Text = ADGrouplist.SelectedItem.ToString();
                //Find selected indes and check against SID list to get back SID.
                ELOUserSID = SID[ADGrouplist.SelectedIndex];
            }

            catch       // Minor catch if no items selected in group list
            {
                ELOUser.Text = "No group selected.";
                ELOUserSID = "";
            }
        }
        //Button to allow user to select the axchiving folder.
        private void Choosefolder1_Click(object sender, EventArgs e)
        {
            //Reset the dialog to its default settings
            folderBrowserDialog1.Reset();

            // The same dialog serves both folder buttons, so it is reset first to drop the path
            // picked for the other folder.
            DialogResult selectedfolder = folderBrowserDialog1.ShowDialog();
            if (selectedfolder == DialogResult.OK)
            {
                ELOArchive.Text = folderBrowserDialog1.SelectedPath;
            }

        }
        //Button to allow user to select the global folder for ELO.
        private void Choosefolder2_Click(object sender, EventArgs e)
        {
            //Reset the dialog to its default settings
            folderBrowserDialog1.Reset();

            DialogResult selectedfolder = folderBrowserDialog1.ShowDialog();
            if (selectedfolder == DialogResult.OK)
            {
                ELOGobal.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        //To test the ELO security
        private void test_Click(object sender, EventArgs e)
        {
            //Error checks
            listBox1.Items.Clear();
            fouls.Clear();
            bool cont = true;
            // A blank field is filled with an error text. That makes the field non-empty, so a
            // second click passes this check and the error text is then treated as a path or group
            // name.
            if (ELOAdmin.TextLength == 0)
            {
                cont = false;
                ELOAdmin.Text = "Error no group selected";
            }
            if (ELOUser.TextLength == 0)
            {
                cont = false;
                ELOUser.Text = "Error no group selected";
            }

            if (ELOArchive.TextLength == 0)
            {
                cont = false;
                ELOArchive.Text = "Error no folder selected";
            }

            if (ELOGobal.TextLength == 0)
            {
                cont = false;
                ELOGobal.Text = "Error no folder selected";
            }

            // Missing SIDs stop the test like the blank fields above.
            if (ELOAdminSID.Length == 0)
            {
                cont = false;
                listBox1.Items.Add("Error in selecting admin-group.");
                listBox1.Items.Add("Please select group via the group-list.");
            }

            if (ELOUserSID.Length == 0)
            {
                cont = false;
                listBox1.Items.Add("Error in selecting user-group.");
                listBox1.Items.Add("Please select group via the group-list.");
            }

            if (cont)
            {
                try
                {

                    // GetAccessRules(true, true, ...) returns both explicit and inherited rules,
                    // so inherited entries also count toward the rule limits below.
                    if (Directory.Exists(ELOArchive.Text) && Directory.Exists(ELOGobal.Text))
                    {
                        DirectorySecurity Dsecurity = Directory.GetAccessControl(ELOArchive.Text);

                        AuthorizationRuleCollection rules = Dsecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));
                        //Test for archive, for correct AD user/groups and correct rights
                        if (rules.Count > 1)
                        {
                            // The archive folder must carry exactly one rule: the admin group with
                            // FullControl.
                            fouls.Add(1); //To many groups or users in identifire list
                        }
                        else
                        {
                            // A folder without rules has no admin group either.
                            if (rules.Count > 0 && rules[0].IdentityReference.ToString().Equals(ELOAdminSID))
                            {
                                count = 0;
                                // Copies the rules into an array so they can be read by position.
                                // Position 0 here is the only rule.
                                FileSystemAccessRule[] users = new FileSystemAccessRule[rules.Count];
                                foreach (FileSystemAccessRule ace in rules)
                                {
                                    users[count] = ace;
                                    count++;
                                }
                                //Check if ACE is right
                                if (users[0].FileSystemRights == FileSystemRights.FullControl)
                                {
                                    //All okay here
                                    fouls.Add(100);
                                }
                                else
                                    fouls.Add(2); //Rights not correct on the used account
                            }
                            else
                                fouls.Add(3); //Not correct group or user assigend the archive folder
                        }

                        //Test the global folder.
                        Dsecurity = Directory.GetAccessControl(ELOGobal.Text);
                        rules = Dsecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));
                        // The global folder may carry at most two rules: one for the admin group
                        // and one for the user group, in either order. The two branches below
                        // cover each order; a missing rule counts as the wrong group.
                        if (rules.Count > 2)
                        {
                            fouls.Add(11); //To many groups or users in identifire list
                        }
                        else
                        {
                            if (rules.Count > 0 && rules[0].IdentityReference.ToString().Equals(ELOAdminSID))
                            {
                                if (rules.Count > 1 && rules[1].IdentityReference.ToString().Equals(ELOUserSID))
                                {
                                    count = 0;
                                    FileSystemAccessRule[] users = new FileSystemAccessRule[rules.Count];
                                    foreach (FileSystemAccessRule ace in rules)
                                    {
                                        users[count] = ace;
                                        count++;
                                    }
                                    //Check if ACE is right
                                    if (users[0].FileSystemRights == FileSystemRights.FullControl)
                                    {
                                        //All okay here
                                        fouls.Add(101);
                                    }
                                    else
                                        fouls.Add(14); //Rights not correct on the admin account

                                    // FileSystemRights is a flags enum, so its ToString lists the
                                    // set flags. For example, a rule granting read and execute
                                    // prints as "ReadAndExecute, Synchronize". The check therefore
                                    // needs exactly those two flags and nothing more.
                                    if (users[1].FileSystemRights.ToString() == FileSystemRights.ReadAndExecute.ToString() + ", " + FileSystemRights.Synchronize.ToString())
                                    {
                                        //All okay here
                                        fouls.Add(102);
                                    }
                                    else
                                        fouls.Add(15); //Rights not correct on the user account
                                }

                                else
                                    fouls.Add(13); //The seconde user or group is not hte selected user
                            }
                            else
                            {
                                // In this branch the admin group is the second rule, so the
                                // indexes used for the checks are swapped.
                                if (rules.Count > 1 && rules[1].IdentityReference.ToString().Equals(ELOAdminSID))
                                {
                                    if (rules[0].IdentityReference.ToString().Equals(ELOUserSID))
                                    {
                                        count = 0;
                                        FileSystemAccessRule[] users = new FileSystemAccessRule[rules.Count];
                                        foreach (FileSystemAccessRule ace in rules)
                                        {
                                            users[count] = ace;
                                            count++;
                                        }
                                        //Check if ACE is right
                                        if (users[1].FileSystemRights == FileSystemRights.FullControl)
                                        {
                                            //All okay here
                                            fouls.Add(101);
                                        }
                                        else
                                            fouls.Add(14); //Rights not correct on the admin account

                                        if (users[0].FileSystemRights.ToString() == FileSystemRights.ReadAndExecute +", "+ FileSystemRights.Synchronize.ToString())
                                        {
                                            //All okay here
                                            fouls.Add(102);
                                        }
                                        else
                                        {
                                            fouls.Add(15); //Rights not correct on the user account
                                            // Shows the actual rights text so the user can compare
                                            // it with the expected "ReadAndExecute, Synchronize".
                                            listBox1.Items.Add(users[0].FileSystemRights.ToString());
                                        }
                                    }
                                    else
                                        fouls.Add(13); //The seconde user or group is not hte selected user
                                }
                                else
                                    fouls.Add(12); //Not correct group or user assigend the archive folder
                            }
                        }
                    }

                    else
                    {
                        listBox1.Items.Add("The folders entered does not exits.");
                    }

                    visibelcorret = false;
                    // Each code is turned into one message, in the order the checks added them.
                    // Codes 100 to 102 report a pass and do not show the Correct button.
                    foreach (var f in fouls)
                    {
                        if (f == 1)
                        {
                            listBox1.Items.Add("ERROR: There are to many groups and users assigned to ELO's archive.");
                            visibelcorret = true;
                        }
                        if (f == 2)
                        {
                            listBox1.Items.Add("ERROR: ELO Admin-group does not have the correct access.");
                            visibelcorret = true;
                        }
                        if (f == 3)
                        {
                            listBox1.Items.Add("ERROR: The group assigned to the ELO archive is not the selected ELO Admin group.");
                            visibelcorret = true;
                        }
                        if (f == 11)
                        {
                            listBox1.Items.Add("ERROR: There are to many groups and users assigned to ELO's Gobal-folder.");
                            visibelcorret = true;
                        }
                        if (f == 12)
                        {
                            listBox1.Items.Add("ERROR: The group assigned to the ELO Gobal-folder is not the selected ELO Admin group.");
                            visibelcorret = true;
                        }
                        if (f == 13)
                        {
                            listBox1.Items.Add("ERROR: The group assigned to the ELO Gobal-folder is not the selected ELO user-group.");
                            visibelcorret = true;
                        }
                        if (f == 14)
                        {
                            listBox1.Items.Add("ERROR: ELO Admin-group does not have the correct access.");
                            visibelcorret = true;
                        }
                        if (f == 15)
                        {
                            listBox1.Items.Add("ERROR: ELO User-group does not have the correct access.");
                            visibelcorret = true;
                        }
                        if (f == 100)
                        {
                            listBox1.Items.Add("CORRECT: ELO arhive has the correct setup.");
                        }
                        if (f == 101)
                        {
                            listBox1.Items.Add("CORRECT: ELO Gobal-folder has the correct setup for the Admin-group.");
                        }
                        if (f == 102)
                        {
                            listBox1.Items.Add("CORRECT: ELO Gobal-folder has the correct setup for the User-group.");
                        }
                        Correct.Visible = visibelcorret;
                    }

                }

                catch (Exception ex)
                {
                    // Any failure while reading security is shown as its message, for example a
                    // path without read permission.
                    listBox1.Items.Add(ex.Message);
                }

            }
        }

        /// <summary>
        /// Rewrites the permissions of every folder that has an error code in fouls, using the SIDs
        /// picked earlier. It relies on the fouls left by the last test run.
        /// </summary>
        private void Correct_Click(object sender, EventArgs e)
        {
            try
            {
                // A folder with several error codes, for example 14 and 15, is rewritten once for each
                // code. Every pass gives the same result.
                foreach (var f in fouls)
                {
                    //Test is the archive folder
                    if (f > 0 && f < 11)
                    {
                        // Get the existing security from the archive folder.
                        DirectoryInfo dInfo = new DirectoryInfo(ELOArchive.Text);
                        DirectorySecurity dSecurity = dInfo.GetAccessControl();
                        // RemoveAccessRule can only take away explicit entries, so inheritance is
                        // turned off first, which drops the inherited ones.
                        dSecurity.SetAccessRuleProtection(true, false);
                        AuthorizationRuleCollection AR = dSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

                        //Clear all existing AD 
                        foreach (FileSystemAccessRule FSAR in AR)
                        {
                            dSecurity.RemoveAccessRule(FSAR);
                        }

                       //Set the correct rights needed for it work.
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOAdminSID), FileSystemRights.FullControl, InheritanceFlags.None , PropagationFlags.None, AccessControlType.Allow));
                        // Together with the line above, this adds three admin rules that differ only
                        // in inheritance flags: one with no inheritance, one for subfolders and one
                        // for files.
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOAdminSID), FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOAdminSID), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));

                        // Set the new access settings.
                        dInfo.SetAccessControl(dSecurity);
                    }

                    //The global folder
                    if (f > 10 && f < 21)
                    {
                        // Get the existing security from the global folder.
                        DirectoryInfo dInfo = new DirectoryInfo(ELOGobal.Text);
                        DirectorySecurity dSecurity = dInfo.GetAccessControl();
                        dSecurity.SetAccessRuleProtection(true, false);
                        AuthorizationRuleCollection AR = dSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));

                        //Clear all existing AD 
                        foreach (FileSystemAccessRule FSAR in AR)
                        {
                            dSecurity.RemoveAccessRule(FSAR);
                        }

                        //Set the correct rights needed for it work.
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOAdminSID), FileSystemRights.FullControl, InheritanceFlags.None , PropagationFlags.None, AccessControlType.Allow));
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOAdminSID), FileSystemRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOAdminSID), FileSystemRights.FullControl, InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));

                        // The user group gets read and execute access, with the same three inheritance
                        // variants as the admin group.
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOUserSID), FileSystemRights.ReadAndExecute, InheritanceFlags.None , PropagationFlags.None, AccessControlType.Allow));
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOUserSID), FileSystemRights.ReadAndExecute, InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                        dSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(ELOUserSID), FileSystemRights.ReadAndExecute, InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow));
                        // Set the new access settings.
                        dInfo.SetAccessControl(dSecurity);
                    }
                }

                // Hidden until the next test run shows errors again.
                Correct.Visible = false;
            }

            catch (Exception ex)
            {
                // A failure, for example a group picked without a SID or a folder that cannot
                // be written, is shown as its message and the Correct button stays.
                listBox1.Items.Add(ex.Message);
            }
        }
    }
}
