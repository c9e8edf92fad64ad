using System.Drawing;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    partial class Page_1SelectUserAction
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxSelectBackupFile;
        private TextBox txtBackupFileLocation;
        private Button btnBrowse;
        private GroupBox groupBoxSelectAction;
        private RadioButton radioViewBackupData;
        private RadioButton radioExportToCSV;
        private RadioButton radioRemapAliasOrExtension;
        private RadioButton radioRemapSMTPAddress;
        private RadioButton radioExportMessages;
        private Button btnHelp;
        private Button btnExit;
        private Button btnNext;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBoxSelectBackupFile = new GroupBox();
            this.txtBackupFileLocation = new TextBox();
            this.btnBrowse = new Button();
            this.groupBoxSelectAction = new GroupBox();
            this.radioViewBackupData = new RadioButton();
            this.radioExportToCSV = new RadioButton();
            this.radioRemapAliasOrExtension = new RadioButton();
            this.radioRemapSMTPAddress = new RadioButton();
            this.radioExportMessages = new RadioButton();
            this.btnHelp = new Button();
            this.btnExit = new Button();
            this.btnNext = new Button();
            this.groupBoxSelectBackupFile.SuspendLayout();
            this.groupBoxSelectAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSelectBackupFile
            // 
            this.groupBoxSelectBackupFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxSelectBackupFile.Controls.Add(this.txtBackupFileLocation);
            this.groupBoxSelectBackupFile.Controls.Add(this.btnBrowse);
            this.groupBoxSelectBackupFile.Location = new Point(4, 3);
            this.groupBoxSelectBackupFile.Name = "groupBoxSelectBackupFile";
            this.groupBoxSelectBackupFile.Size = new Size(675, 48);
            this.groupBoxSelectBackupFile.TabIndex = 0;
            this.groupBoxSelectBackupFile.TabStop = false;
            this.groupBoxSelectBackupFile.Text = "Step 1: Please select backup file";
            // 
            // txtBackupFileLocation
            // 
            this.txtBackupFileLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBackupFileLocation.BackColor = SystemColors.Info;
            this.txtBackupFileLocation.Location = new Point(6, 17);
            this.txtBackupFileLocation.Name = "txtBackupFileLocation";
            this.txtBackupFileLocation.ReadOnly = true;
            this.txtBackupFileLocation.Size = new Size(582, 20);
            this.txtBackupFileLocation.TabIndex = 0;
            this.txtBackupFileLocation.TabStop = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.Location = new Point(594, 15);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // groupBoxSelectAction
            // 
            this.groupBoxSelectAction.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBoxSelectAction.Controls.Add(this.radioViewBackupData);
            this.groupBoxSelectAction.Controls.Add(this.radioExportToCSV);
            this.groupBoxSelectAction.Controls.Add(this.radioRemapAliasOrExtension);
            this.groupBoxSelectAction.Controls.Add(this.radioRemapSMTPAddress);
            this.groupBoxSelectAction.Controls.Add(this.radioExportMessages);
            this.groupBoxSelectAction.Location = new Point(4, 60);
            this.groupBoxSelectAction.Name = "groupBoxSelectAction";
            this.groupBoxSelectAction.Size = new Size(675, 150);
            this.groupBoxSelectAction.TabIndex = 1;
            this.groupBoxSelectAction.TabStop = false;
            this.groupBoxSelectAction.Text = "Step 2: Please select an action";
            // 
            // radio buttons, one per action
            // 
            this.radioViewBackupData.Checked = true;
            this.radioViewBackupData.Location = new Point(12, 20);
            this.radioViewBackupData.Name = "radioViewBackupData";
            this.radioViewBackupData.Size = new Size(400, 22);
            this.radioViewBackupData.TabIndex = 0;
            this.radioViewBackupData.TabStop = true;
            this.radioViewBackupData.Text = "View backup data";
            this.radioExportToCSV.Location = new Point(12, 45);
            this.radioExportToCSV.Name = "radioExportToCSV";
            this.radioExportToCSV.Size = new Size(400, 22);
            this.radioExportToCSV.TabIndex = 1;
            this.radioExportToCSV.Text = "Export subscribers to CSV";
            this.radioRemapAliasOrExtension.Location = new Point(12, 70);
            this.radioRemapAliasOrExtension.Name = "radioRemapAliasOrExtension";
            this.radioRemapAliasOrExtension.Size = new Size(400, 22);
            this.radioRemapAliasOrExtension.TabIndex = 2;
            this.radioRemapAliasOrExtension.Text = "Remap alias and/or primary extension";
            this.radioRemapSMTPAddress.Location = new Point(12, 95);
            this.radioRemapSMTPAddress.Name = "radioRemapSMTPAddress";
            this.radioRemapSMTPAddress.Size = new Size(400, 22);
            this.radioRemapSMTPAddress.TabIndex = 3;
            this.radioRemapSMTPAddress.Text = "Remap SMTP address";
            this.radioExportMessages.Location = new Point(12, 120);
            this.radioExportMessages.Name = "radioExportMessages";
            this.radioExportMessages.Size = new Size(400, 22);
            this.radioExportMessages.TabIndex = 4;
            this.radioExportMessages.Text = "Extract messages from a message backup";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnHelp.Location = new Point(4, 437);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(101, 36);
            this.btnHelp.TabIndex = 2;
            this.btnHelp.Text = "&Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Image = Properties.Resources.arrow_24;
            this.btnNext.ImageAlign = ContentAlignment.MiddleRight;
            this.btnNext.Location = new Point(467, 437);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(101, 36);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "&Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExit.Image = Properties.Resources.door_back_24;
            this.btnExit.ImageAlign = ContentAlignment.MiddleRight;
            this.btnExit.Location = new Point(573, 437);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(101, 36);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "&Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // Page_1SelectUserAction
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(686, 485);
            this.Controls.Add(this.groupBoxSelectBackupFile);
            this.Controls.Add(this.groupBoxSelectAction);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnExit);
            this.MinimumSize = new Size(578, 410);
            this.Name = "Page_1SelectUserAction";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "COBRAS Backup Editor";
            this.FormClosing += new FormClosingEventHandler(this.Page_1SelectUserAction_FormClosing);
            this.groupBoxSelectBackupFile.ResumeLayout(false);
            this.groupBoxSelectBackupFile.PerformLayout();
            this.groupBoxSelectAction.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
