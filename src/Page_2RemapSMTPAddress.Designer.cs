namespace Calranex.COBRAS.Backup.Editor
{
    partial class Page_2RemapSMTPAddress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page_2RemapSMTPAddress));
            this.groupBoxSelectCSVFile = new System.Windows.Forms.GroupBox();
            this.btnSelectCSVFile = new System.Windows.Forms.Button();
            this.txtCSVFileLocation = new System.Windows.Forms.TextBox();
            this.lblCSVView = new System.Windows.Forms.Label();
            this.lblRowsInGrid = new System.Windows.Forms.Label();
            this.checkSelectAll = new System.Windows.Forms.CheckBox();
            this.butPrevious = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.CSVdataGridView = new Calranex.COBRAS.Backup.Editor.CustomDataGridView();
            this.groupBoxSelectCSVFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CSVdataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxSelectCSVFile
            // 
            this.groupBoxSelectCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSelectCSVFile.Controls.Add(this.btnSelectCSVFile);
            this.groupBoxSelectCSVFile.Controls.Add(this.txtCSVFileLocation);
            this.groupBoxSelectCSVFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxSelectCSVFile.ForeColor = System.Drawing.Color.Black;
            this.groupBoxSelectCSVFile.Location = new System.Drawing.Point(15, 12);
            this.groupBoxSelectCSVFile.Name = "groupBoxSelectCSVFile";
            this.groupBoxSelectCSVFile.Size = new System.Drawing.Size(670, 48);
            this.groupBoxSelectCSVFile.TabIndex = 0;
            this.groupBoxSelectCSVFile.TabStop = false;
            this.groupBoxSelectCSVFile.Text = "Step 3: Please select CSV file";
            // 
            // btnSelectCSVFile
            // 
            this.btnSelectCSVFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCSVFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelectCSVFile.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectCSVFile.Location = new System.Drawing.Point(589, 15);
            this.btnSelectCSVFile.Name = "btnSelectCSVFile";
            this.btnSelectCSVFile.Size = new System.Drawing.Size(75, 23);
            this.btnSelectCSVFile.TabIndex = 1;
            this.btnSelectCSVFile.Text = "Browse...";
            this.btnSelectCSVFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectCSVFile.UseVisualStyleBackColor = true;
            this.btnSelectCSVFile.Click += new System.EventHandler(this.btnSelectCSVFile_Click_1);
            // 
            // txtCSVFileLocation
            // 
            this.txtCSVFileLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCSVFileLocation.BackColor = System.Drawing.SystemColors.Info;
            this.txtCSVFileLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCSVFileLocation.Location = new System.Drawing.Point(6, 17);
            this.txtCSVFileLocation.Name = "txtCSVFileLocation";
            this.txtCSVFileLocation.ReadOnly = true;
            this.txtCSVFileLocation.Size = new System.Drawing.Size(577, 20);
            this.txtCSVFileLocation.TabIndex = 0;
            this.txtCSVFileLocation.TabStop = false;
            // 
            // lblCSVView
            // 
            this.lblCSVView.AutoSize = true;
            this.lblCSVView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCSVView.Location = new System.Drawing.Point(12, 63);
            this.lblCSVView.Name = "lblCSVView";
            this.lblCSVView.Size = new System.Drawing.Size(287, 13);
            this.lblCSVView.TabIndex = 0;
            this.lblCSVView.Text = "Step 4: CSV Records : (Select records to update)";
            // 
            // lblRowsInGrid
            // 
            this.lblRowsInGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRowsInGrid.AutoSize = true;
            this.lblRowsInGrid.Location = new System.Drawing.Point(7, 375);
            this.lblRowsInGrid.Name = "lblRowsInGrid";
            this.lblRowsInGrid.Size = new System.Drawing.Size(77, 13);
            this.lblRowsInGrid.TabIndex = 0;
            this.lblRowsInGrid.Text = "Rows in grid: 0";
            // 
            // checkSelectAll
            // 
            this.checkSelectAll.AutoSize = true;
            this.checkSelectAll.Location = new System.Drawing.Point(346, 207);
            this.checkSelectAll.Name = "checkSelectAll";
            this.checkSelectAll.Size = new System.Drawing.Size(15, 14);
            this.checkSelectAll.TabIndex = 2;
            this.checkSelectAll.Tag = "";
            this.checkSelectAll.UseVisualStyleBackColor = true;
            this.checkSelectAll.Visible = false;
            this.checkSelectAll.CheckedChanged += new System.EventHandler(this.checkSelectAll_CheckedChanged);
            // 
            // butPrevious
            // 
            this.butPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butPrevious.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.left_2_arrow_24;
            this.butPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butPrevious.Location = new System.Drawing.Point(371, 375);
            this.butPrevious.Name = "butPrevious";
            this.butPrevious.Size = new System.Drawing.Size(101, 36);
            this.butPrevious.TabIndex = 3;
            this.butPrevious.Text = "  &Previous";
            this.butPrevious.UseVisualStyleBackColor = true;
            this.butPrevious.Click += new System.EventHandler(this.butPrevious_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.door_back_24;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.Location = new System.Drawing.Point(584, 375);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(101, 36);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "&Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.arrow_24;
            this.buttonNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonNext.Location = new System.Drawing.Point(478, 375);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(101, 36);
            this.buttonNext.TabIndex = 4;
            this.buttonNext.Text = "&Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // CSVdataGridView
            // 
            this.CSVdataGridView.AllowUserToAddRows = false;
            this.CSVdataGridView.AllowUserToDeleteRows = false;
            this.CSVdataGridView.AllowUserToResizeColumns = false;
            this.CSVdataGridView.AllowUserToResizeRows = false;
            this.CSVdataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CSVdataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.CSVdataGridView.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.CSVdataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CSVdataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CSVdataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.CSVdataGridView.Location = new System.Drawing.Point(10, 79);
            this.CSVdataGridView.MultiSelect = false;
            this.CSVdataGridView.Name = "CSVdataGridView";
            this.CSVdataGridView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CSVdataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.CSVdataGridView.RowHeadersVisible = false;
            this.CSVdataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CSVdataGridView.ShowEditingIcon = false;
            this.CSVdataGridView.Size = new System.Drawing.Size(675, 290);
            this.CSVdataGridView.StandardTab = true;
            this.CSVdataGridView.TabIndex = 2;
            this.CSVdataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CSVdataGridView_CellClick);
            this.CSVdataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CSVdataGridView_CellDoubleClick);
            // 
            // Page_2RemapSMTPAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 423);
            this.Controls.Add(this.checkSelectAll);
            this.Controls.Add(this.lblRowsInGrid);
            this.Controls.Add(this.butPrevious);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.CSVdataGridView);
            this.Controls.Add(this.lblCSVView);
            this.Controls.Add(this.groupBoxSelectCSVFile);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(713, 461);
            this.Name = "Page_2RemapSMTPAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Remap SMTP Address";
            this.Load += new System.EventHandler(this.Page_2RemapSMTPAddress_Load);
            this.groupBoxSelectCSVFile.ResumeLayout(false);
            this.groupBoxSelectCSVFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CSVdataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBoxSelectCSVFile;
        private System.Windows.Forms.Button btnSelectCSVFile;
        public System.Windows.Forms.TextBox txtCSVFileLocation;
        private System.Windows.Forms.Label lblCSVView;
        public CustomDataGridView CSVdataGridView;
        private System.Windows.Forms.Button butPrevious;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button buttonNext;
        public System.Windows.Forms.Label lblRowsInGrid;
        public System.Windows.Forms.CheckBox checkSelectAll;
    }
}
