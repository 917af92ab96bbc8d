namespace Garretor.Dispenser.UI.UserControls.ProcessReports
{
    partial class UcProcessReport
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.DgvSub = new System.Windows.Forms.DataGridView();
            this.BtnMultiExport = new System.Windows.Forms.Button();
            this.BtnMultiSearch = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.BtnSearch = new System.Windows.Forms.Button();
            this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
            this.pbAlarmReport = new System.Windows.Forms.ProgressBar();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.DgvMain = new System.Windows.Forms.DataGridView();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.DgvMain2 = new System.Windows.Forms.DataGridView();
            this.CbbStutas = new System.Windows.Forms.ComboBox();
            this.flpRadio = new System.Windows.Forms.FlowLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSub)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvMain)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvMain2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tlpHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // DgvSub
            // 
            this.DgvSub.AllowUserToAddRows = false;
            this.DgvSub.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.DgvSub.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvSub.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DgvSub.ColumnHeadersHeight = 38;
            this.DgvSub.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DgvSub.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvSub.Location = new System.Drawing.Point(0, 0);
            this.DgvSub.Margin = new System.Windows.Forms.Padding(4);
            this.DgvSub.Name = "DgvSub";
            this.DgvSub.ReadOnly = true;
            this.DgvSub.RowHeadersVisible = false;
            this.DgvSub.RowTemplate.Height = 26;
            this.DgvSub.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvSub.Size = new System.Drawing.Size(960, 257);
            this.DgvSub.TabIndex = 17;
            // 
            // BtnMultiExport
            // 
            this.BtnMultiExport.Font = new System.Drawing.Font("宋体", 12F);
            this.BtnMultiExport.Location = new System.Drawing.Point(789, 1);
            this.BtnMultiExport.Margin = new System.Windows.Forms.Padding(4, 1, 4, 1);
            this.BtnMultiExport.Name = "BtnMultiExport";
            this.BtnMultiExport.Size = new System.Drawing.Size(167, 31);
            this.BtnMultiExport.TabIndex = 12;
            this.BtnMultiExport.Text = "导出生产统计Excel";
            this.BtnMultiExport.UseVisualStyleBackColor = true;
            this.BtnMultiExport.Click += new System.EventHandler(this.BtnMultiExport_Click);
            // 
            // BtnMultiSearch
            // 
            this.BtnMultiSearch.Font = new System.Drawing.Font("宋体", 12F);
            this.BtnMultiSearch.Location = new System.Drawing.Point(649, 1);
            this.BtnMultiSearch.Margin = new System.Windows.Forms.Padding(4, 1, 4, 1);
            this.BtnMultiSearch.Name = "BtnMultiSearch";
            this.BtnMultiSearch.Size = new System.Drawing.Size(132, 31);
            this.BtnMultiSearch.TabIndex = 11;
            this.BtnMultiSearch.Text = "批量生产统计";
            this.BtnMultiSearch.UseVisualStyleBackColor = true;
            this.BtnMultiSearch.Click += new System.EventHandler(this.BtnMultiSearch_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("宋体", 12F);
            this.label1.Location = new System.Drawing.Point(4, 37);
            this.label1.Margin = new System.Windows.Forms.Padding(4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "结束:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("宋体", 12F);
            this.label2.Location = new System.Drawing.Point(4, 4);
            this.label2.Margin = new System.Windows.Forms.Padding(4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "开始:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpStartTime
            // 
            this.dtpStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpStartTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dtpStartTime.Font = new System.Drawing.Font("宋体", 12F);
            this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartTime.Location = new System.Drawing.Point(69, 4);
            this.dtpStartTime.Margin = new System.Windows.Forms.Padding(4);
            this.dtpStartTime.Name = "dtpStartTime";
            this.dtpStartTime.Size = new System.Drawing.Size(192, 26);
            this.dtpStartTime.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("宋体", 12F);
            this.label3.Location = new System.Drawing.Point(269, 4);
            this.label3.Margin = new System.Windows.Forms.Padding(4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 25);
            this.label3.TabIndex = 5;
            this.label3.Text = "时间分割模式:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnSearch
            // 
            this.BtnSearch.Font = new System.Drawing.Font("宋体", 12F);
            this.BtnSearch.Location = new System.Drawing.Point(509, 1);
            this.BtnSearch.Margin = new System.Windows.Forms.Padding(4, 1, 4, 1);
            this.BtnSearch.Name = "BtnSearch";
            this.BtnSearch.Size = new System.Drawing.Size(132, 31);
            this.BtnSearch.TabIndex = 6;
            this.BtnSearch.Text = "本地生产统计";
            this.BtnSearch.UseVisualStyleBackColor = true;
            this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
            // 
            // dtpEndTime
            // 
            this.dtpEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpEndTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dtpEndTime.Font = new System.Drawing.Font("宋体", 12F);
            this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndTime.Location = new System.Drawing.Point(69, 37);
            this.dtpEndTime.Margin = new System.Windows.Forms.Padding(4);
            this.dtpEndTime.Name = "dtpEndTime";
            this.dtpEndTime.Size = new System.Drawing.Size(192, 26);
            this.dtpEndTime.TabIndex = 4;
            // 
            // pbAlarmReport
            // 
            this.pbAlarmReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbAlarmReport.Location = new System.Drawing.Point(475, 604);
            this.pbAlarmReport.Margin = new System.Windows.Forms.Padding(10);
            this.pbAlarmReport.MarqueeAnimationSpeed = 20;
            this.pbAlarmReport.Name = "pbAlarmReport";
            this.pbAlarmReport.Size = new System.Drawing.Size(472, 23);
            this.pbAlarmReport.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbAlarmReport.TabIndex = 25;
            this.pbAlarmReport.Value = 10;
            this.pbAlarmReport.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(960, 260);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.DgvMain);
            this.tabPage1.Location = new System.Drawing.Point(4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(930, 252);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "产量";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // DgvMain
            // 
            this.DgvMain.AllowUserToAddRows = false;
            this.DgvMain.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.DgvMain.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 12F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvMain.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.DgvMain.ColumnHeadersHeight = 38;
            this.DgvMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DgvMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvMain.Location = new System.Drawing.Point(3, 3);
            this.DgvMain.Margin = new System.Windows.Forms.Padding(4);
            this.DgvMain.Name = "DgvMain";
            this.DgvMain.ReadOnly = true;
            this.DgvMain.RowHeadersVisible = false;
            this.DgvMain.RowTemplate.Height = 26;
            this.DgvMain.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvMain.Size = new System.Drawing.Size(924, 246);
            this.DgvMain.TabIndex = 17;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.DgvMain2);
            this.tabPage2.Location = new System.Drawing.Point(4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(930, 252);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "良率";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // DgvMain2
            // 
            this.DgvMain2.AllowUserToAddRows = false;
            this.DgvMain2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.DgvMain2.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 12F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvMain2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.DgvMain2.ColumnHeadersHeight = 38;
            this.DgvMain2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DgvMain2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DgvMain2.Location = new System.Drawing.Point(3, 3);
            this.DgvMain2.Margin = new System.Windows.Forms.Padding(4);
            this.DgvMain2.Name = "DgvMain2";
            this.DgvMain2.ReadOnly = true;
            this.DgvMain2.RowHeadersVisible = false;
            this.DgvMain2.RowTemplate.Height = 26;
            this.DgvMain2.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DgvMain2.Size = new System.Drawing.Size(924, 246);
            this.DgvMain2.TabIndex = 17;
            // 
            // CbbStutas
            // 
            this.CbbStutas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CbbStutas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbbStutas.Font = new System.Drawing.Font("宋体", 12F);
            this.CbbStutas.FormattingEnabled = true;
            this.CbbStutas.Location = new System.Drawing.Point(389, 4);
            this.CbbStutas.Margin = new System.Windows.Forms.Padding(4);
            this.CbbStutas.Name = "CbbStutas";
            this.CbbStutas.Size = new System.Drawing.Size(112, 24);
            this.CbbStutas.TabIndex = 0;
            // 
            // flpRadio
            // 
            this.flpRadio.AutoScroll = true;
            this.tlpHeader.SetColumnSpan(this.flpRadio, 7);
            this.flpRadio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpRadio.Location = new System.Drawing.Point(3, 69);
            this.flpRadio.Name = "flpRadio";
            this.flpRadio.Size = new System.Drawing.Size(954, 47);
            this.flpRadio.TabIndex = 13;
            this.flpRadio.WrapContents = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 119);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.DgvSub);
            this.splitContainer1.Size = new System.Drawing.Size(960, 521);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 26;
            // 
            // tlpHeader
            // 
            this.tlpHeader.ColumnCount = 7;
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tlpHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHeader.Controls.Add(this.BtnMultiExport, 6, 0);
            this.tlpHeader.Controls.Add(this.BtnMultiSearch, 5, 0);
            this.tlpHeader.Controls.Add(this.label1, 0, 1);
            this.tlpHeader.Controls.Add(this.label2, 0, 0);
            this.tlpHeader.Controls.Add(this.dtpStartTime, 1, 0);
            this.tlpHeader.Controls.Add(this.label3, 2, 0);
            this.tlpHeader.Controls.Add(this.BtnSearch, 4, 0);
            this.tlpHeader.Controls.Add(this.dtpEndTime, 1, 1);
            this.tlpHeader.Controls.Add(this.CbbStutas, 3, 0);
            this.tlpHeader.Controls.Add(this.flpRadio, 0, 2);
            this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpHeader.Location = new System.Drawing.Point(0, 0);
            this.tlpHeader.Margin = new System.Windows.Forms.Padding(4);
            this.tlpHeader.Name = "tlpHeader";
            this.tlpHeader.RowCount = 3;
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44F));
            this.tlpHeader.Size = new System.Drawing.Size(960, 119);
            this.tlpHeader.TabIndex = 24;
            // 
            // UcProcessReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbAlarmReport);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tlpHeader);
            this.Name = "UcProcessReport";
            this.Size = new System.Drawing.Size(960, 640);
            this.Load += new System.EventHandler(this.UcProcessReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DgvSub)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvMain)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DgvMain2)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tlpHeader.ResumeLayout(false);
            this.tlpHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridView DgvSub;
        private System.Windows.Forms.Button BtnMultiExport;
        private System.Windows.Forms.Button BtnMultiSearch;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button BtnSearch;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        private System.Windows.Forms.ProgressBar pbAlarmReport;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView DgvMain;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView DgvMain2;
        private System.Windows.Forms.ComboBox CbbStutas;
        private System.Windows.Forms.FlowLayoutPanel flpRadio;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
