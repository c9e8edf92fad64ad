using System.ComponentModel;

namespace Calranex.COBRAS.Backup.Editor
{
    partial class Page_2ViewBackupData
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private CustomDataGridView ViewMDBdataGrid;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.Button buttonAddUsers;
        private System.Windows.Forms.ComboBox comboObjectSelectionType;
        private System.Windows.Forms.Label lblMDBView;
        private System.Windows.Forms.TextBox textGeneric;
        private System.Windows.Forms.Label labelExtRangeTo;
        private System.Windows.Forms.TextBox textExtHigh;
        private System.Windows.Forms.TextBox textExtLow;
        private System.Windows.Forms.Label labelExtParttenInfo;
        private System.Windows.Forms.GroupBox groupBoxViewData;
        private System.Windows.Forms.Label lblRowsInGrid;

        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page_2ViewBackupData));
            this.comboObjectSelectionType = new System.Windows.Forms.ComboBox();
            this.lblMDBView = new System.Windows.Forms.Label();
            this.textGeneric = new System.Windows.Forms.TextBox();
            this.labelExtRangeTo = new System.Windows.Forms.Label();
            this.textExtHigh = new System.Windows.Forms.TextBox();
            this.textExtLow = new System.Windows.Forms.TextBox();
            this.labelExtParttenInfo = new System.Windows.Forms.Label();
            this.groupBoxViewData = new System.Windows.Forms.GroupBox();
            this.buttonAddUsers = new System.Windows.Forms.Button();
            this.lblRowsInGrid = new System.Windows.Forms.Label();
            this.ViewMDBdataGrid = new CustomDataGridView();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxViewData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewMDBdataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // comboObjectSelectionType
            // 
            this.comboObjectSelectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboObjectSelectionType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboObjectSelectionType.FormattingEnabled = true;
            this.comboObjectSelectionType.Location = new System.Drawing.Point(11, 22);
            this.comboObjectSelectionType.Name = "comboObjectSelectionType";
            this.comboObjectSelectionType.Size = new System.Drawing.Size(222, 21);
            this.comboObjectSelectionType.TabIndex = 1;
            this.comboObjectSelectionType.SelectedIndexChanged += new System.EventHandler(this.comboObjectSelectionType_SelectedIndexChanged);
            // 
            // lblMDBView
            // 
            this.lblMDBView.AutoSize = true;
            this.lblMDBView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMDBView.Location = new System.Drawing.Point(12, 78);
            this.lblMDBView.Name = "lblMDBView";
            this.lblMDBView.Size = new System.Drawing.Size(248, 13);
            this.lblMDBView.TabIndex = 0;
            this.lblMDBView.Text = "View COBRAS Backup Subscribers Details";
            // 
            // textGeneric
            // 
            this.textGeneric.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textGeneric.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textGeneric.Location = new System.Drawing.Point(249, 22);
            this.textGeneric.MaxLength = 120;
            this.textGeneric.Name = "textGeneric";
            this.textGeneric.Size = new System.Drawing.Size(204, 20);
            this.textGeneric.TabIndex = 2;
            this.textGeneric.Visible = false;
            // 
            // labelExtRangeTo
            // 
            this.labelExtRangeTo.AutoSize = true;
            this.labelExtRangeTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExtRangeTo.Location = new System.Drawing.Point(401, 25);
            this.labelExtRangeTo.Name = "labelExtRangeTo";
            this.labelExtRangeTo.Size = new System.Drawing.Size(16, 13);
            this.labelExtRangeTo.TabIndex = 91;
            this.labelExtRangeTo.Text = "to";
            this.labelExtRangeTo.Visible = false;
            // 
            // textExtHigh
            // 
            this.textExtHigh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textExtHigh.Location = new System.Drawing.Point(423, 22);
            this.textExtHigh.MaxLength = 20;
            this.textExtHigh.Name = "textExtHigh";
            this.textExtHigh.Size = new System.Drawing.Size(152, 20);
            this.textExtHigh.TabIndex = 3;
            this.textExtHigh.Visible = false;
            // 
            // textExtLow
            // 
            this.textExtLow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textExtLow.Location = new System.Drawing.Point(249, 22);
            this.textExtLow.MaxLength = 20;
            this.textExtLow.Name = "textExtLow";
            this.textExtLow.Size = new System.Drawing.Size(146, 20);
            this.textExtLow.TabIndex = 2;
            this.textExtLow.Visible = false;
            // 
            // labelExtParttenInfo
            // 
            this.labelExtParttenInfo.AutoSize = true;
            this.labelExtParttenInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExtParttenInfo.ForeColor = System.Drawing.Color.Brown;
            this.labelExtParttenInfo.Location = new System.Drawing.Point(232, 47);
            this.labelExtParttenInfo.Name = "labelExtParttenInfo";
            this.labelExtParttenInfo.Size = new System.Drawing.Size(408, 13);
            this.labelExtParttenInfo.TabIndex = 0;
            this.labelExtParttenInfo.Text = "Enter an extension search patterns and use semicolon(;) as a seperator e.g. 43%;9" +
                "9%";
            this.labelExtParttenInfo.Visible = false;
            // 
            // groupBoxViewData
            // 
            this.groupBoxViewData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.groupBoxViewData.Controls.Add(this.comboObjectSelectionType);
            this.groupBoxViewData.Controls.Add(this.textExtHigh);
            this.groupBoxViewData.Controls.Add(this.buttonAddUsers);
            this.groupBoxViewData.Controls.Add(this.textExtLow);
            this.groupBoxViewData.Controls.Add(this.labelExtRangeTo);
            this.groupBoxViewData.Controls.Add(this.labelExtParttenInfo);
            this.groupBoxViewData.Controls.Add(this.textGeneric);
            this.groupBoxViewData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxViewData.ForeColor = System.Drawing.Color.Black;
            this.groupBoxViewData.Location = new System.Drawing.Point(12, 12);
            this.groupBoxViewData.Name = "groupBoxViewData";
            this.groupBoxViewData.Size = new System.Drawing.Size(673, 63);
            this.groupBoxViewData.TabIndex = 0;
            this.groupBoxViewData.TabStop = false;
            this.groupBoxViewData.Text = "Step 3: Select search criteria";
            // 
            // buttonAddUsers
            // 
            this.buttonAddUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddUsers.Enabled = false;
            this.buttonAddUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAddUsers.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.more_241;
            this.buttonAddUsers.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAddUsers.Location = new System.Drawing.Point(592, 16);
            this.buttonAddUsers.Name = "buttonAddUsers";
            this.buttonAddUsers.Size = new System.Drawing.Size(75, 30);
            this.buttonAddUsers.TabIndex = 4;
            this.buttonAddUsers.Text = "&View  ";
            this.buttonAddUsers.UseVisualStyleBackColor = true;
            this.buttonAddUsers.Click += new System.EventHandler(this.butAddUsers_Click);
            // 
            // lblRowsInGrid
            // 
            this.lblRowsInGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRowsInGrid.AutoSize = true;
            this.lblRowsInGrid.Location = new System.Drawing.Point(6, 375);
            this.lblRowsInGrid.Name = "lblRowsInGrid";
            this.lblRowsInGrid.Size = new System.Drawing.Size(77, 13);
            this.lblRowsInGrid.TabIndex = 0;
            this.lblRowsInGrid.Text = "Rows in grid: 0";
            // 
            // ViewMDBdataGrid
            // 
            this.ViewMDBdataGrid.AllowUserToAddRows = false;
            this.ViewMDBdataGrid.AllowUserToDeleteRows = false;
            this.ViewMDBdataGrid.AllowUserToResizeColumns = false;
            this.ViewMDBdataGrid.AllowUserToResizeRows = false;
            this.ViewMDBdataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ViewMDBdataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.ViewMDBdataGrid.BackgroundColor = System.Drawing.SystemColors.ControlDark;
            this.ViewMDBdataGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ViewMDBdataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.ViewMDBdataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ViewMDBdataGrid.Location = new System.Drawing.Point(12, 94);
            this.ViewMDBdataGrid.MultiSelect = false;
            this.ViewMDBdataGrid.Name = "ViewMDBdataGrid";
            this.ViewMDBdataGrid.ReadOnly = true;
            this.ViewMDBdataGrid.RowHeadersVisible = false;
            this.ViewMDBdataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ViewMDBdataGrid.ShowEditingIcon = false;
            this.ViewMDBdataGrid.Size = new System.Drawing.Size(673, 275);
            this.ViewMDBdataGrid.StandardTab = true;
            this.ViewMDBdataGrid.TabIndex = 5;
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrevious.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.left_2_arrow_24;
            this.buttonPrevious.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrevious.Location = new System.Drawing.Point(478, 375);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(101, 36);
            this.buttonPrevious.TabIndex = 6;
            this.buttonPrevious.Text = "  &Previous";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Image = global::Calranex.COBRAS.Backup.Editor.Properties.Resources.door_back_241;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.Location = new System.Drawing.Point(584, 375);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(101, 36);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "&Exit";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Page_2ViewBackupData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(697, 423);
            this.Controls.Add(this.lblRowsInGrid);
            this.Controls.Add(this.groupBoxViewData);
            this.Controls.Add(this.lblMDBView);
            this.Controls.Add(this.buttonPrevious);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.ViewMDBdataGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(713, 461);
            this.Name = "Page_2ViewBackupData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "View Backup Data";
            this.Load += new System.EventHandler(this.Page_2ViewBackupData_Load);
            this.groupBoxViewData.ResumeLayout(false);
            this.groupBoxViewData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewMDBdataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
