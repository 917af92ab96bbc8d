using System.Drawing;
using System.Windows.Forms;

namespace Garretor.Dispenser.UI.UserControls.ProcessDatas
{
    partial class UcProcessData
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DgvMain = new DataGridView();
            ColRowNum = new DataGridViewTextBoxColumn();
            ColProcessId = new DataGridViewTextBoxColumn();
            ColUnitId = new DataGridViewTextBoxColumn();
            ColProcessStartTime = new DataGridViewTextBoxColumn();
            ColProcessEndTime = new DataGridViewTextBoxColumn();
            ColProcessingTime = new DataGridViewTextBoxColumn();
            ColProcessResult = new DataGridViewTextBoxColumn();
            tlpHeader = new TableLayoutPanel();
            BtnReport = new Button();
            label3 = new Label();
            dtpEndTime = new DateTimePicker();
            label6 = new Label();
            label1 = new Label();
            label2 = new Label();
            dtpStartTime = new DateTimePicker();
            BtnSearch = new Button();
            BtnChart = new Button();
            txtUnitId = new TextBox();
            txtProcessId = new TextBox();
            panelFooter = new Panel();
            ((System.ComponentModel.ISupportInitialize)DgvMain).BeginInit();
            tlpHeader.SuspendLayout();
            SuspendLayout();
            // 
            // DgvMain
            // 
            DgvMain.BackgroundColor = SystemColors.Control;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("宋体", 12F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            DgvMain.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            DgvMain.ColumnHeadersHeight = 38;
            DgvMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            DgvMain.Columns.AddRange(new DataGridViewColumn[] { ColRowNum, ColProcessId, ColUnitId, ColProcessStartTime, ColProcessEndTime, ColProcessingTime, ColProcessResult });
            DgvMain.Dock = DockStyle.Fill;
            DgvMain.Location = new Point(0, 70);
            DgvMain.Margin = new Padding(4);
            DgvMain.Name = "DgvMain";
            DgvMain.RowHeadersVisible = false;
            DgvMain.RowTemplate.Height = 26;
            DgvMain.RowTemplate.Resizable = DataGridViewTriState.False;
            DgvMain.Size = new Size(960, 535);
            DgvMain.TabIndex = 5;
            // 
            // ColRowNum
            // 
            ColRowNum.DataPropertyName = "RowNum";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ColRowNum.DefaultCellStyle = dataGridViewCellStyle2;
            ColRowNum.HeaderText = "序号";
            ColRowNum.Name = "ColRowNum";
            ColRowNum.ReadOnly = true;
            ColRowNum.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColRowNum.Width = 50;
            // 
            // ColProcessId
            // 
            ColProcessId.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ColProcessId.DataPropertyName = "ProcessId";
            ColProcessId.HeaderText = "产品ID";
            ColProcessId.Name = "ColProcessId";
            ColProcessId.ReadOnly = true;
            ColProcessId.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColUnitId
            // 
            ColUnitId.DataPropertyName = "UnitId";
            ColUnitId.HeaderText = "单元ID";
            ColUnitId.Name = "ColUnitId";
            ColUnitId.ReadOnly = true;
            ColUnitId.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ColProcessStartTime
            // 
            ColProcessStartTime.DataPropertyName = "ProcessStartTime";
            dataGridViewCellStyle3.Format = "G";
            dataGridViewCellStyle3.NullValue = null;
            ColProcessStartTime.DefaultCellStyle = dataGridViewCellStyle3;
            ColProcessStartTime.HeaderText = "开始时间";
            ColProcessStartTime.Name = "ColProcessStartTime";
            ColProcessStartTime.ReadOnly = true;
            ColProcessStartTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColProcessStartTime.Width = 160;
            // 
            // ColProcessEndTime
            // 
            ColProcessEndTime.DataPropertyName = "ProcessEndTime";
            dataGridViewCellStyle4.Format = "G";
            ColProcessEndTime.DefaultCellStyle = dataGridViewCellStyle4;
            ColProcessEndTime.HeaderText = "结束时间";
            ColProcessEndTime.Name = "ColProcessEndTime";
            ColProcessEndTime.ReadOnly = true;
            ColProcessEndTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColProcessEndTime.Width = 160;
            // 
            // ColProcessingTime
            // 
            ColProcessingTime.DataPropertyName = "ProcessingTime";
            ColProcessingTime.HeaderText = "持续时间";
            ColProcessingTime.Name = "ColProcessingTime";
            ColProcessingTime.ReadOnly = true;
            ColProcessingTime.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColProcessingTime.Width = 110;
            // 
            // ColProcessResult
            // 
            ColProcessResult.DataPropertyName = "ProcessResult";
            ColProcessResult.HeaderText = "结果";
            ColProcessResult.Name = "ColProcessResult";
            ColProcessResult.ReadOnly = true;
            ColProcessResult.Resizable = DataGridViewTriState.False;
            ColProcessResult.SortMode = DataGridViewColumnSortMode.NotSortable;
            ColProcessResult.Width = 70;
            // 
            // tlpHeader
            // 
            tlpHeader.ColumnCount = 8;
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 66F));
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 106F));
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200F));
            tlpHeader.ColumnStyles.Add(new ColumnStyle());
            tlpHeader.ColumnStyles.Add(new ColumnStyle());
            tlpHeader.ColumnStyles.Add(new ColumnStyle());
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpHeader.Controls.Add(BtnReport, 6, 1);
            tlpHeader.Controls.Add(label3, 2, 0);
            tlpHeader.Controls.Add(dtpEndTime, 1, 1);
            tlpHeader.Controls.Add(label6, 2, 1);
            tlpHeader.Controls.Add(label1, 0, 1);
            tlpHeader.Controls.Add(label2, 0, 0);
            tlpHeader.Controls.Add(dtpStartTime, 1, 0);
            tlpHeader.Controls.Add(BtnSearch, 4, 1);
            tlpHeader.Controls.Add(BtnChart, 5, 1);
            tlpHeader.Controls.Add(txtUnitId, 3, 1);
            tlpHeader.Controls.Add(txtProcessId, 3, 0);
            tlpHeader.Dock = DockStyle.Top;
            tlpHeader.Location = new Point(0, 0);
            tlpHeader.Margin = new Padding(4);
            tlpHeader.Name = "tlpHeader";
            tlpHeader.RowCount = 2;
            tlpHeader.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpHeader.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpHeader.Size = new Size(960, 70);
            tlpHeader.TabIndex = 7;
            // 
            // BtnReport
            // 
            BtnReport.Dock = DockStyle.Fill;
            BtnReport.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            BtnReport.Location = new Point(752, 37);
            BtnReport.Margin = new Padding(4, 2, 4, 2);
            BtnReport.Name = "BtnReport";
            BtnReport.Size = new Size(80, 31);
            BtnReport.TabIndex = 12;
            BtnReport.Text = "统计";
            BtnReport.UseVisualStyleBackColor = true;
            BtnReport.Click += BtnReport_Click;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label3.Location = new Point(270, 4);
            label3.Margin = new Padding(4);
            label3.Name = "label3";
            label3.Size = new Size(98, 27);
            label3.TabIndex = 11;
            label3.Text = "制程ID:";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dtpEndTime
            // 
            dtpEndTime.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            dtpEndTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            dtpEndTime.Format = DateTimePickerFormat.Custom;
            dtpEndTime.Location = new Point(70, 39);
            dtpEndTime.Margin = new Padding(4);
            dtpEndTime.Name = "dtpEndTime";
            dtpEndTime.Size = new Size(192, 26);
            dtpEndTime.TabIndex = 4;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label6.Location = new Point(270, 39);
            label6.Margin = new Padding(4);
            label6.Name = "label6";
            label6.Size = new Size(98, 27);
            label6.TabIndex = 8;
            label6.Text = "单元ID:";
            label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Location = new Point(4, 39);
            label1.Margin = new Padding(4);
            label1.Name = "label1";
            label1.Size = new Size(58, 27);
            label1.TabIndex = 0;
            label1.Text = "结束:";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = DockStyle.Fill;
            label2.Location = new Point(4, 4);
            label2.Margin = new Padding(4);
            label2.Name = "label2";
            label2.Size = new Size(58, 27);
            label2.TabIndex = 1;
            label2.Text = "开始:";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dtpStartTime
            // 
            dtpStartTime.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            dtpStartTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            dtpStartTime.Format = DateTimePickerFormat.Custom;
            dtpStartTime.Location = new Point(70, 4);
            dtpStartTime.Margin = new Padding(4);
            dtpStartTime.Name = "dtpStartTime";
            dtpStartTime.Size = new Size(192, 26);
            dtpStartTime.TabIndex = 3;
            // 
            // BtnSearch
            // 
            BtnSearch.Anchor = AnchorStyles.Left;
            BtnSearch.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            BtnSearch.Location = new Point(576, 37);
            BtnSearch.Margin = new Padding(4, 2, 4, 2);
            BtnSearch.Name = "BtnSearch";
            BtnSearch.Size = new Size(80, 30);
            BtnSearch.TabIndex = 6;
            BtnSearch.Text = "查询";
            BtnSearch.UseVisualStyleBackColor = true;
            // 
            // BtnChart
            // 
            BtnChart.Dock = DockStyle.Fill;
            BtnChart.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            BtnChart.Location = new Point(664, 37);
            BtnChart.Margin = new Padding(4, 2, 4, 2);
            BtnChart.Name = "BtnChart";
            BtnChart.Size = new Size(80, 31);
            BtnChart.TabIndex = 6;
            BtnChart.Text = "图表";
            BtnChart.UseVisualStyleBackColor = true;
            // 
            // txtUnitId
            // 
            txtUnitId.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtUnitId.BorderStyle = BorderStyle.FixedSingle;
            txtUnitId.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            txtUnitId.Location = new Point(376, 39);
            txtUnitId.Margin = new Padding(4);
            txtUnitId.Name = "txtUnitId";
            txtUnitId.Size = new Size(192, 26);
            txtUnitId.TabIndex = 10;
            // 
            // txtProcessId
            // 
            txtProcessId.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            txtProcessId.BorderStyle = BorderStyle.FixedSingle;
            txtProcessId.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, 134);
            txtProcessId.Location = new Point(376, 4);
            txtProcessId.Margin = new Padding(4);
            txtProcessId.Name = "txtProcessId";
            txtProcessId.Size = new Size(192, 26);
            txtProcessId.TabIndex = 9;
            // 
            // panelFooter
            // 
            panelFooter.Dock = DockStyle.Bottom;
            panelFooter.Location = new Point(0, 605);
            panelFooter.Margin = new Padding(4);
            panelFooter.Name = "panelFooter";
            panelFooter.Size = new Size(960, 35);
            panelFooter.TabIndex = 14;
            // 
            // UcProcessData
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(DgvMain);
            Controls.Add(tlpHeader);
            Controls.Add(panelFooter);
            Margin = new Padding(5);
            Name = "UcProcessData";
            Size = new Size(960, 640);
            ((System.ComponentModel.ISupportInitialize)DgvMain).EndInit();
            tlpHeader.ResumeLayout(false);
            tlpHeader.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView DgvMain;
        private System.Windows.Forms.TableLayoutPanel tlpHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpStartTime;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        private System.Windows.Forms.Button BtnSearch;
        private System.Windows.Forms.Button BtnChart;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtProcessId;
        private System.Windows.Forms.TextBox txtUnitId;
        private System.Windows.Forms.Panel panelFooter;
        private Label label3;
        private Button BtnReport;
        private DataGridViewTextBoxColumn ColRowNum;
        private DataGridViewTextBoxColumn ColProcessId;
        private DataGridViewTextBoxColumn ColUnitId;
        private DataGridViewTextBoxColumn ColProcessStartTime;
        private DataGridViewTextBoxColumn ColProcessEndTime;
        private DataGridViewTextBoxColumn ColProcessingTime;
        private DataGridViewTextBoxColumn ColProcessResult;
    }
}
