namespace ELOS {
    partial class ELOS {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.ADServer = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ADGrouplist = new System.Windows.Forms.ListBox();
            this.getGroups = new System.Windows.Forms.Button();
            this.ELOAdmin = new System.Windows.Forms.TextBox();
            this.getAdmin = new System.Windows.Forms.Button();
            this.getUser = new System.Windows.Forms.Button();
            this.ELOUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ELOArchive = new System.Windows.Forms.TextBox();
            this.ELOGobal = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.Choosefolder1 = new System.Windows.Forms.Button();
            this.Choosefolder2 = new System.Windows.Forms.Button();
            this.test = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label6 = new System.Windows.Forms.Label();
            this.Correct = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ADServer
            // 
            this.ADServer.Location = new System.Drawing.Point(34, 26);
            this.ADServer.Name = "ADServer";
            this.ADServer.Size = new System.Drawing.Size(100, 20);
            this.ADServer.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Active Directory Server";
            // 
            // ADGrouplist
            // 
            this.ADGrouplist.FormattingEnabled = true;
            this.ADGrouplist.HorizontalScrollbar = true;
            this.ADGrouplist.Location = new System.Drawing.Point(34, 71);
            this.ADGrouplist.Name = "ADGrouplist";
            this.ADGrouplist.Size = new System.Drawing.Size(219, 199);
            this.ADGrouplist.TabIndex = 2;
            // 
            // getGroups
            // 
            this.getGroups.Location = new System.Drawing.Point(152, 22);
            this.getGroups.Name = "getGroups";
            this.getGroups.Size = new System.Drawing.Size(101, 23);
            this.getGroups.TabIndex = 3;
            this.getGroups.Text = "Get Usergroups";
            this.getGroups.UseVisualStyleBackColor = true;
            this.getGroups.Click += new System.EventHandler(this.getGroups_Click);
            // 
            // ELOAdmin
            // 
            this.ELOAdmin.Location = new System.Drawing.Point(274, 87);
            this.ELOAdmin.Name = "ELOAdmin";
            this.ELOAdmin.ReadOnly = true;
            this.ELOAdmin.Size = new System.Drawing.Size(216, 20);
            this.ELOAdmin.TabIndex = 4;
            // 
            // getAdmin
            // 
            this.getAdmin.Location = new System.Drawing.Point(496, 87);
            this.getAdmin.Name = "getAdmin";
            this.getAdmin.Size = new System.Drawing.Size(100, 23);
            this.getAdmin.TabIndex = 5;
            this.getAdmin.Text = "Get Admin Group";
            this.getAdmin.UseVisualStyleBackColor = true;
            this.getAdmin.Click += new System.EventHandler(this.getAdmin_Click);
            // 
            // getUser
            // 
            this.getUser.Location = new System.Drawing.Point(496, 129);
            this.getUser.Name = "getUser";
            this.getUser.Size = new System.Drawing.Size(100, 23);
            this.getUser.TabIndex = 6;
            this.getUser.Text = "Get User Group";
            this.getUser.UseVisualStyleBackColor = true;
            this.getUser.Click += new System.EventHandler(this.getUser_Click);
            // 
            // ELOUser
            // 
            this.ELOUser.Location = new System.Drawing.Point(274, 129);
            this.ELOUser.Name = "ELOUser";
            this.ELOUser.ReadOnly = true;
            this.ELOUser.Size = new System.Drawing.Size(216, 20);
            this.ELOUser.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(271, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "ELO Aministrator Group";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(271, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "ELO User Group";
            // 
            // ELOArchive
            // 
            this.ELOArchive.Location = new System.Drawing.Point(274, 168);
            this.ELOArchive.Name = "ELOArchive";
            this.ELOArchive.Size = new System.Drawing.Size(216, 20);
            this.ELOArchive.TabIndex = 10;
            // 
            // ELOGobal
            // 
            this.ELOGobal.Location = new System.Drawing.Point(274, 213);
            this.ELOGobal.Name = "ELOGobal";
            this.ELOGobal.Size = new System.Drawing.Size(216, 20);
            this.ELOGobal.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(271, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "ELO Archive Folder";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(271, 197);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "ELO Gobal Folder";
            // 
            // Choosefolder1
            // 
            this.Choosefolder1.Location = new System.Drawing.Point(496, 168);
            this.Choosefolder1.Name = "Choosefolder1";
            this.Choosefolder1.Size = new System.Drawing.Size(100, 23);
            this.Choosefolder1.TabIndex = 14;
            this.Choosefolder1.Text = "Choose Folder";
            this.Choosefolder1.UseVisualStyleBackColor = true;
            this.Choosefolder1.Click += new System.EventHandler(this.Choosefolder1_Click);
            // 
            // Choosefolder2
            // 
            this.Choosefolder2.Location = new System.Drawing.Point(496, 213);
            this.Choosefolder2.Name = "Choosefolder2";
            this.Choosefolder2.Size = new System.Drawing.Size(100, 23);
            this.Choosefolder2.TabIndex = 15;
            this.Choosefolder2.Text = "Choose Folder";
            this.Choosefolder2.UseVisualStyleBackColor = true;
            this.Choosefolder2.Click += new System.EventHandler(this.Choosefolder2_Click);
            // 
            // test
            // 
            this.test.Location = new System.Drawing.Point(379, 305);
            this.test.Name = "test";
            this.test.Size = new System.Drawing.Size(127, 23);
            this.test.TabIndex = 16;
            this.test.Text = "Test ELO security";
            this.test.UseVisualStyleBackColor = true;
            this.test.Click += new System.EventHandler(this.test_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(34, 305);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(339, 173);
            this.listBox1.TabIndex = 17;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(31, 289);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(93, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "Output from ELOS";
            // 
            // Correct
            // 
            this.Correct.Location = new System.Drawing.Point(380, 454);
            this.Correct.Name = "Correct";
            this.Correct.Size = new System.Drawing.Size(126, 23);
            this.Correct.TabIndex = 19;
            this.Correct.Text = "Correct ELO settings";
            this.Correct.UseVisualStyleBackColor = true;
            this.Correct.Visible = false;
            this.Correct.Click += new System.EventHandler(this.Correct_Click);
            // 
            // ELOS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(611, 550);
            this.Controls.Add(this.Correct);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.test);
            this.Controls.Add(this.Choosefolder2);
            this.Controls.Add(this.Choosefolder1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ELOGobal);
            this.Controls.Add(this.ELOArchive);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ELOUser);
            this.Controls.Add(this.getUser);
            this.Controls.Add(this.getAdmin);
            this.Controls.Add(this.ELOAdmin);
            this.Controls.Add(this.getGroups);
            this.Controls.Add(this.ADGrouplist);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ADServer);
            this.Name = "ELOS";
            this.Text = "ELOS";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox ADServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox ADGrouplist;
        private System.Windows.Forms.Button getGroups;
        private System.Windows.Forms.TextBox ELOAdmin;
        private System.Windows.Forms.Button getAdmin;
        private System.Windows.Forms.Button getUser;
        private System.Windows.Forms.TextBox ELOUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox ELOArchive;
        private System.Windows.Forms.TextBox ELOGobal;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button Choosefolder1;
        private System.Windows.Forms.Button Choosefolder2;
        private System.Windows.Forms.Button test;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button Correct;
    }
}
