using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calranex.COBRAS.Backup.Editor
{
    public partial class Page_2ExportMessages
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager _resources = new System.ComponentModel.ComponentResourceManager(typeof(Page_2ExportMessages));
            this.checkSelectAll = new System.Windows.Forms.CheckBox();
            this.txtExportLocation = new System.Windows.Forms.TextBox();
            this.lblRowsInGrid = new System.Windows.Forms.Label();
            this.btnSelectCSVFile = new System.Windows.Forms.Button();
            this.lblCSVView = new System.Windows.Forms.Label();
            this.groupBoxSelectCSVFile = new System.Windows.Forms.GroupBox();
            this.buttonExtractMessages = new System.Windows.Forms.Button();
            this.butPrevious = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.buttonAddRowsToGrid = new System.Windows.Forms.Button();
            this.comboObjectSelectionType = new System.Windows.Forms.ComboBox();
            this.textGeneric = new System.Windows.Forms.TextBox();
            this.dataGridView = new Calranex.COBRAS.Backup.Editor.CustomDataGridView();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBoxSelectCSVFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // checkSelectAll
            // 
            this.checkSelectAll.AutoSize = true;
            this.checkSelectAll.Location = new System.Drawing.Point(342, 205);
            this.checkSelectAll.Name = "checkSelectAll";
            this.checkSelectAll.Size = new System.Drawing.Size(15, 14);
            this.checkSelectAll.TabIndex = 10;
            this.checkSelectAll.Tag = "";
            this.checkSelectAll.UseVisualStyleBackColor = true;
            this.checkSelectAll.Visible = false;
            this.checkSelectAll.CheckedChanged += new System.EventHandler(this.CheckSelectAll_CheckedChanged);
            // 
            // txtExportLocation
            // 
            this.txtExportLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExportLocation.BackColor = System.Drawing.SystemColors.Info;
            this.txtExportLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtExportLocation.Location = new System.Drawing.Point(6, 17);
            this.txtExportLocation.Name = "txtExportLocation";
            this.txtExportLocation.ReadOnly = true;
            this.txtExportLocation.Size = new System.Drawing.Size(582, 20);
            this.txtExportLocation.TabIndex = 0;
            this.txtExportLocation.TabStop = false;
            // 
            // lblRowsInGrid
            // 
            this.lblRowsInGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRowsInGrid.AutoSize = true;
            this.lblRowsInGrid.Location = new System.Drawing.Point(3, 437);
            this.lblRowsInGrid.Name = "lblRowsInGrid";
            this.lblRowsInGrid.Size = new System.Drawing.Size(98, 13);
            this.lblRowsInGrid.TabIndex = 7;
            this.lblRowsInGrid.Text = "Messages in grid: 0";
            // 
            // btnSelectCSVFile
            // 
            this.btnSelectCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCSVFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCSVFile.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectCSVFile.Location = new System.Drawing.Point(594, 15);
            this.btnSelectCSVFile.Name = "btnSelectCSVFile";
            this.btnSelectCSVFile.Size = new System.Drawing.Size(75, 23);
            this.btnSelectCSVFile.TabIndex = 1;
            this.btnSelectCSVFile.Text = "Browse...";
            this.btnSelectCSVFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectCSVFile.UseVisualStyleBackColor = true;
            this.btnSelectCSVFile.Click += new System.EventHandler(this.btnSelectCSVFile_Click);
            // 
            // lblCSVView
            // 
            this.lblCSVView.AutoSize = true;
            this.lblCSVView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCSVView.Location = new System.Drawing.Point(3, 94);
            this.lblCSVView.Name = "lblCSVView";
            this.lblCSVView.Size = new System.Drawing.Size(128, 13);
            this.lblCSVView.TabIndex = 6;
            this.lblCSVView.Text = "Messages in Backup:";
            // 
            // groupBoxSelectCSVFile
            // 
            this.groupBoxSelectCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSelectCSVFile.Controls.Add(this.btnSelectCSVFile);
            this.groupBoxSelectCSVFile.Controls.Add(this.txtExportLocation);
            this.groupBoxSelectCSVFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSelectCSVFile.ForeColor = System.Drawing.Color.Black;
            this.groupBoxSelectCSVFile.Location = new System.Drawing.Point(0, 1);
            this.groupBoxSelectCSVFile.Name = "groupBoxSelectCSVFile";
            this.groupBoxSelectCSVFile.Size = new System.Drawing.Size(675, 48);
            this.groupBoxSelectCSVFile.TabIndex = 8;
            this.groupBoxSelectCSVFile.TabStop = false;
            this.groupBoxSelectCSVFile.Text = "Select Folder For Extraction:";
            // 
            // buttonExtractMessages
            // 
            this.buttonExtractMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExtractMessages.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.microphone_save_24;
            this.buttonExtractMessages.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExtractMessages.Location = new System.Drawing.Point(467, 437);
            this.buttonExtractMessages.Name = "buttonExtractMessages";
            this.buttonExtractMessages.Size = new System.Drawing.Size(101, 36);
            this.buttonExtractMessages.TabIndex = 14;
            this.buttonExtractMessages.Text = "  Extract";
            this.buttonExtractMessages.UseVisualStyleBackColor = true;
            this.buttonExtractMessages.Click += new System.EventHandler(this.ButtonExtractMessages_Click);
            // 
            // butPrevious
            // 
            this.butPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butPrevious.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.left_2_arrow_24;
            this.butPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butPrevious.Location = new System.Drawing.Point(360, 437);
            this.butPrevious.Name = "butPrevious";
            this.butPrevious.Size = new System.Drawing.Size(101, 36);
            this.butPrevious.TabIndex = 11;
            this.butPrevious.Text = "  &Previous";
            this.butPrevious.UseVisualStyleBackColor = true;
            this.butPrevious.Click += new System.EventHandler(this.ButPrevious_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.door_back_24;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.Location = new System.Drawing.Point(573, 437);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(101, 36);
            this.btnExit.TabIndex = 13;
            this.btnExit.Text = "&Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // buttonAddRowsToGrid
            // 
            this.buttonAddRowsToGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddRowsToGrid.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.more_24;
            this.buttonAddRowsToGrid.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddRowsToGrid.Location = new System.Drawing.Point(599, 55);
            this.buttonAddRowsToGrid.Name = "buttonAddRowsToGrid";
            this.buttonAddRowsToGrid.Size = new System.Drawing.Size(75, 30);
            this.buttonAddRowsToGrid.TabIndex = 83;
            this.buttonAddRowsToGrid.Text = "&Add     ";
            this.buttonAddRowsToGrid.UseVisualStyleBackColor = true;
            this.buttonAddRowsToGrid.Click += new System.EventHandler(this.ButtonAddRowsToGrid_Click);
            // 
            // comboObjectSelectionType
            // 
            this.comboObjectSelectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboObjectSelectionType.FormattingEnabled = true;
            this.comboObjectSelectionType.Location = new System.Drawing.Point(4, 60);
            this.comboObjectSelectionType.Name = "comboObjectSelectionType";
            this.comboObjectSelectionType.Size = new System.Drawing.Size(277, 21);
            this.comboObjectSelectionType.TabIndex = 82;
            this.comboObjectSelectionType.SelectedIndexChanged += new System.EventHandler(this.ComboObjectSelectionType_SelectedIndexChanged);
            // 
            // textGeneric
            // 
            this.textGeneric.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textGeneric.Location = new System.Drawing.Point(287, 61);
            this.textGeneric.Name = "textGeneric";
            this.textGeneric.Size = new System.Drawing.Size(301, 20);
            this.textGeneric.TabIndex = 85;
            this.textGeneric.Visible = false;
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.dataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView.Location = new System.Drawing.Point(4, 110);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.ShowEditingIcon = false;
            this.dataGridView.Size = new System.Drawing.Size(672, 321);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 86;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellClick);
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellDoubleClick);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.Description = "Select Message Extracton Folder";
            // 
            // Page_2ExportMessages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 485);
            this.Controls.Add(this.buttonAddRowsToGrid);
            this.Controls.Add(this.comboObjectSelectionType);
            this.Controls.Add(this.textGeneric);
            this.Controls.Add(this.buttonExtractMessages);
            this.Controls.Add(this.checkSelectAll);
            this.Controls.Add(this.lblRowsInGrid);
            this.Controls.Add(this.butPrevious);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.lblCSVView);
            this.Controls.Add(this.groupBoxSelectCSVFile);
            this.Controls.Add(this.dataGridView);
            this.Icon = ((System.Drawing.Icon)(_resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(578, 410);
            this.Name = "Page_2ExportMessages";
            this.Text = "Export Messages";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Page_2ExportMessages_FormClosing);
            this.Load += new System.EventHandler(this.Page_2ExportMessages_Load);
            this.groupBoxSelectCSVFile.ResumeLayout(false);
            this.groupBoxSelectCSVFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void Page_2ExportMessages_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled unless FinalExit(true) returns true. A cancelled close raises
            // no FormClosed, so Default keeps returning this same instance.
            if (!GlobalItems.FinalExit(true))
            {
                e.Cancel = true;
            }
        }

        public System.Windows.Forms.CheckBox checkSelectAll;
        public System.Windows.Forms.TextBox txtExportLocation;
        public System.Windows.Forms.Label lblRowsInGrid;
        private System.Windows.Forms.Button butPrevious;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnSelectCSVFile;
        private System.Windows.Forms.Label lblCSVView;
        private System.Windows.Forms.GroupBox groupBoxSelectCSVFile;
        private Button buttonExtractMessages;
        internal Button buttonAddRowsToGrid;
        internal ComboBox comboObjectSelectionType;
        internal TextBox textGeneric;
        public CustomDataGridView dataGridView;
        private FolderBrowserDialog folderBrowserDialog;
    }
}
