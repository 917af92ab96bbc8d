/*
 * Builds a production statistics report for a chosen time range and time-segment mode, from the
 * local data or from several selected .db files, and shows it in three grids. A search button
 * calls LoadDataListAsync, which runs LoadDataAsync on a pool thread. That method reads and writes
 * controls only through Invoke, fills a dictionary of tables and stores it in _dataTables, then
 * calls InitDataGridView. InitDataGridView binds the total output and yield tables to the two
 * tabbed grids and adds one radio button per detail table; checking a radio button shows that
 * table in the lower grid. Export writes _dataTables to an Excel file. Texts follow language
 * changes, and the export button follows the current user's role.
 */
using Garretor.Dispenser.Core;
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.Extensions;
using Garretor.Dispenser.Managers.ProcessReports;
using Garretor.Internationalization;
using Garretor.Logging;
using Garretor.User;
using Garretor.User.Entities.User;
using Garretor.Windows;
using Garretor.Windows.Themes;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Garretor.Dispenser.UI.UserControls.ProcessReports
{
    public partial class UcProcessReport : ThemeUserControl
    {
        /// <summary>
        /// Every lookup passes these two keys as the first parts of the key path given to
        /// Language.Get.
        /// </summary>
        private const string LanguageRoot = "garretor.dispenser.processdatas";
        private const string LanguagePage = "UcProcessReport";

        private ILogger _logger;
        private readonly IProcessReportManager _processReportManager;
        /// <summary>
        /// Holds the result of the last completed load. Entry 0 is the totals entry, with the
        /// product table and then the yield table. Each later entry holds one detail table for the
        /// local data or for one file. It is replaced only after a whole load succeeds, so a failed
        /// load leaves the earlier result for the grids and the export.
        /// </summary>
        private Dictionary<string, DataTable[]> _dataTables;
        /// <summary>
        /// Full paths picked in the last batch search. A later batch can reuse them without
        /// reopening the file dialog.
        /// </summary>
        private List<string> _multiDataFiles = new List<string>();
        /// <summary>
        /// Short names of the loaded batch files, listed in the prompt that asks whether to reuse
        /// them.
        /// </summary>
        private List<string> _multiDataFilenames = new List<string>();
        /// <summary>
        /// The catch keeps a failure from escaping the constructor. If the manager lookup throws,
        /// InitializeComponent is skipped and every designer field stays null, so later handlers
        /// will fail. _logger stays null if the logger itself could not be created.
        /// </summary>
        public UcProcessReport()
        {
            try
            {
                _logger = LoggerFactory.Instance.CreateLogger<UcProcessReport>();
                _processReportManager = GlobalManager.Instance.GetManager<IProcessReportManager>("ProcessReportManager");
                InitializeComponent();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void UcProcessReport_Load(object sender, EventArgs e)
        {
            try
            {
                // Skips the runtime setup in the designer, where the global managers and the
                // language service are not meant to be used.
                if (!DesignMode)
                {
                    // Defaults to today at midnight through tomorrow at midnight, which is exactly
                    // 24 hours. Every mode limit below is tested with a strict greater-than, so
                    // the default passes even the 24-hour limit.
                    DateTime today = DateTime.Now.Date;
                    dtpStartTime.Value = today;
                    dtpEndTime.Value = today.AddDays(1);
                    CbbStutas.DisplayMember = "Key";
                    CbbStutas.ValueMember = "Value";
                    // Each pair's Key is the text the combo box shows and its Value is the numeric
                    // segment code. LoadDataAsync and the export read that code back through
                    // SelectedValue.
                    IList<KeyValuePair<string, ushort>> source = EnumExtension.ToNumList<ReportSegmentType, ushort>();
                    CbbStutas.DataSource = source;
                    // Selects the second entry by position, so the list must have at least two
                    // entries.
                    CbbStutas.SelectedIndex = 1;

                    // SetView must run after DataSource is set, because it reads
                    // CbbStutas.DataSource back as the list to relabel.
                    GlobalInternationalizationManager.Language.OnLanguageChanged += Language_OnLanguageChanged;
                    SetView();
                    if (GlobalUserManager.Instance != null)
                    {
                        BtnMultiExport.Enabled = false;
                        // Export is allowed only for a logged-in user whose role ranks above
                        // Operator. With no user, or with an Operator, the button stays disabled.
                        if (GlobalUserManager.Instance.CurrentUserInfo != null && GlobalUserManager.Instance.CurrentUserInfo.Role > UserRole.Operator)
                        {
                            BtnMultiExport.Enabled = true;
                        }
                        //当前用户
                        GlobalUserManager.Instance.OnUserLoginChanged += Instance_OnUserLoginChanged;
                        GlobalUserManager.Instance.OnUserLogoutChanged += Instance_OnUserLogoutChanged;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }

        }
        /// <summary>
        /// The user and language managers are global and outlive this control, so its handlers are
        /// removed here. Otherwise they would keep calling into a destroyed control.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            GlobalInternationalizationManager.Language.OnLanguageChanged -= Language_OnLanguageChanged;
            if (GlobalUserManager.Instance != null)
            {
                GlobalUserManager.Instance.OnUserLoginChanged -= Instance_OnUserLoginChanged;
                GlobalUserManager.Instance.OnUserLogoutChanged -= Instance_OnUserLogoutChanged;
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Recomputes the export permission from the current user with the same rule used in Load.
        /// Logout uses identical logic, so after a logout with no current user the button ends up
        /// disabled.
        /// </summary>
        private void Instance_OnUserLoginChanged(object sender, UserInfo e)
        {
            BtnMultiExport.Enabled = false;
            if (GlobalUserManager.Instance.CurrentUserInfo != null)
            {
                if (GlobalUserManager.Instance.CurrentUserInfo.Role > UserRole.Operator)
                {
                    BtnMultiExport.Enabled = true;
                }
            }
        }

        /// <summary>
        /// If another user is still current after the logout event, that user's role decides the
        /// button.
        /// </summary>
        private void Instance_OnUserLogoutChanged(object sender, UserInfo e)
        {
            BtnMultiExport.Enabled = false;
            if (GlobalUserManager.Instance.CurrentUserInfo != null)
            {
                if (GlobalUserManager.Instance.CurrentUserInfo.Role > UserRole.Operator)
                {
                    BtnMultiExport.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 设置界面
        /// </summary>
        private void SetView()
        {
            // Invoke lets a language change raised on another thread update the controls. When
            // SetView already runs on the UI thread, as it does from Load, Invoke runs the
            // delegate directly.
            this.Invoke(() =>
            {
                label2.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "label2" });
                label1.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "label1" });
                label3.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "label3" });
                tabPage1.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "tabPage1" });
                tabPage2.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "tabPage2" });
                BtnSearch.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "BtnSearch" });
                BtnMultiSearch.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "BtnMultiSearch" });
                BtnMultiExport.Text = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "BtnMultiExport" });
                // New items are built from the current list, so labels are rebuilt from each
                // entry's numeric Value and not from its old text.
                var source = (IList<KeyValuePair<string, ushort>>)CbbStutas.DataSource;
                IList<KeyValuePair<string, ushort>> newSource = new List<KeyValuePair<string, ushort>>();
                foreach (var item in source)
                {
                    string key = string.Empty;
                    if (item.Value >= 0)
                    {
                        // Produces "code:localized name". For example, Value 2 with the text "X"
                        // found under ReportSegmentType/2 gives the label "2:X".
                        key = string.Format("{0}:{1}", item.Value, GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, "ReportSegmentType", item.Value.ToString() }));
                    }
                    if (string.IsNullOrWhiteSpace(key))
                    {
                        newSource.Add(new KeyValuePair<string, ushort>(item.Key, item.Value));
                    }
                    else
                    {
                        newSource.Add(new KeyValuePair<string, ushort>(key, item.Value));
                    }
                }
                // Replacing the DataSource is what makes the combo box show the new texts.
                // Changing the items in place would not. It resets the selection, so the mode
                // chosen before is selected again.
                int selectedIndex = CbbStutas.SelectedIndex;
                CbbStutas.DataSource = newSource;
                CbbStutas.SelectedIndex = selectedIndex;
            });
        }

        private void Language_OnLanguageChanged(object sender, string e)
        {
            SetView();
        }

        /// <summary>
        /// tabControl1 uses OwnerDrawFixed, so this handler paints every tab header. The selected
        /// tab is filled light gray, and the others get a gradient whose two stops are the same
        /// Control color, which looks like a flat fill.
        /// </summary>
        private void tabControl1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            try
            {
                Brush brush;
                if (e.Index == tabControl1.SelectedIndex)
                {
                    brush = new SolidBrush(Color.LightGray);
                }
                else
                {
                    brush = new LinearGradientBrush(e.Bounds, SystemColors.Control, SystemColors.Control, LinearGradientMode.BackwardDiagonal);
                }
                string txt = ((TabControl)sender).TabPages[e.Index].Text;
                Rectangle r = ((TabControl)sender).GetTabRect(e.Index);
                // DirectionRightToLeft is combined with center alignment on both axes, so the text
                // is centered in the rectangle returned by GetTabRect.
                StringFormat sf = new StringFormat(StringFormatFlags.DirectionRightToLeft);
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                //填充选项标签背景
                e.Graphics.FillRectangle(brush, r);
                //把文本居中绘制到选项标签上
                e.Graphics.DrawString(txt, (sender as TabControl).Font, Brushes.Black, r, sf);
                // A new brush and StringFormat are made on each paint, so both are disposed here
                // to avoid leaking GDI objects on every redraw.
                brush.Dispose();
                sf.Dispose();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Moves the whole load off the UI thread. The control stays responsive, and LoadDataAsync
        /// marshals each UI access itself.
        /// </summary>
        public async Task LoadDataListAsync(bool multisearch)
        {
            try
            {
                SetCursor(Cursors.WaitCursor);
                // Because of ConfigureAwait(false), the finally block may run on a pool thread.
                // The await in the click handlers still resumes on the UI thread, where they
                // re-enable their buttons.
                await Task.Run(async () =>
                {
                    await LoadDataAsync(multisearch);
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            finally
            {
                // Runs whether the load finished, returned early on a range warning or threw, so
                // the wait cursor never stays on.
                SetCursor(Cursors.Default);
            }
        }
        /// <summary>
        /// Validates the range, loads the report tables and passes them to InitDataGridView. With
        /// multisearch false it loads the local data. With multisearch true it loads each selected
        /// file, merging them into one product table and one yield table and adding one detail
        /// table per file. Each warning ends the method without changing the grids or _dataTables.
        /// </summary>
        public async Task LoadDataAsync(bool multisearch)
        {
            try
            {
                DateTime startTime = default, endTime = default;
                // The pickers are read on the UI thread because this method runs from Task.Run.
                this.Invoke(() => { startTime = dtpStartTime.Value; endTime = dtpEndTime.Value; });
                // An inverted range is rejected before the mode limits, so the subtractions below
                // never see a negative span.
                if (startTime > endTime)
                {
                    this.Invoke(() => new ThemeMessageBox().Show(
                        GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning1", "Message" }),
                        GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning1", "Title" }), MessageBoxButtons.OK, MessageBoxIcon.Error));
                    return;
                }
                // The combo box is read on the UI thread like the pickers. Its value is the ushort
                // code stored in each pair's Value.
                int statusValue = 0;
                this.Invoke(() =>
                {
                    statusValue = Convert.ToInt32(CbbStutas.SelectedValue);
                });
                if (statusValue >= 0)
                {
                    ReportSegmentType status = (ReportSegmentType)statusValue;
                    string dataTableName = string.Empty;
                    // Each mode caps the span and builds a name for the product table. The caps
                    // are 24 hours for 每180分钟, 10 days for 日报, 56 days (7×8) for 周报, 186 days
                    // (31×6) for 月报 and 5 days for 时间区间. For example, a 48-hour range in 每180分钟 is
                    // rejected. A code that matches no case leaves dataTableName empty, and the
                    // load still continues.
                    switch (status)
                    {
                        case ReportSegmentType.每180分钟:
                            // Minute-level modes keep the time of day in the table name, and the
                            // day-level modes below show only dates.
                            if ((endTime - startTime) > new TimeSpan(24, 0, 0))//时间区间太大
                            {
                                this.Invoke(() => new ThemeMessageBox().Show(
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning2", "Message" }),
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning2", "Title" }), MessageBoxButtons.OK, MessageBoxIcon.Error));
                                return;
                            }
                            dataTableName = $"{GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "dataTableName" })}【{startTime:yyyy/MM/dd HH:mm:ss}-{endTime:yyyy/MM/dd HH:mm:ss}】";
                            break;
                        case ReportSegmentType.日报:
                            // The cap is 10 days.
                            if ((endTime - startTime) > new TimeSpan(10, 0, 0, 0))//时间区间太大（日报）
                            {
                                this.Invoke(() => new ThemeMessageBox().Show(
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning3", "Message" }),
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning3", "Title" }),
                                          MessageBoxButtons.OK, MessageBoxIcon.Error));
                                return;
                            }
                            dataTableName = $"{GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "dataTableName" })}【{startTime:yyyy/MM/dd}-{endTime:yyyy/MM/dd}】";
                            break;
                        case ReportSegmentType.周报:
                            // The cap is 56 days.
                            if ((endTime - startTime) > new TimeSpan(7 * 8, 0, 0, 0))//时间区间太大（周报）
                            {
                                this.Invoke(() => new ThemeMessageBox().Show(
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning4", "Message" }),
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning4", "Title" }),
                                       MessageBoxButtons.OK, MessageBoxIcon.Error));
                                return;
                            }
                            dataTableName = $"{GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "dataTableName" })}【{startTime:yyyy/MM/dd}-{endTime:yyyy/MM/dd}】";
                            break;
                        case ReportSegmentType.月报:
                            // The cap is 186 days.
                            if ((endTime - startTime) > new TimeSpan(31 * 6, 0, 0, 0))//时间区间太大（月报）
                            {
                                this.Invoke(() => new ThemeMessageBox().Show(
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning5", "Message" }),
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning5", "Title" }),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error));
                                return;
                            }
                            dataTableName = $"{GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "dataTableName" })}【{startTime:yyyy/MM/dd}-{endTime:yyyy/MM/dd}】";
                            break;
                        case ReportSegmentType.时间区间:
                            // The cap is 5 days.
                            if ((endTime - startTime) > new TimeSpan(5, 0, 0, 0))//时间区间太大
                            {
                                this.Invoke(() => new ThemeMessageBox().Show(
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning6", "Message" }),
                                    GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning6", "Title" }), MessageBoxButtons.OK, MessageBoxIcon.Error));
                                return;
                            }
                            dataTableName = $"{GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "dataTableName" })}【{startTime:yyyy/MM/dd HH:mm:ss}-{endTime:yyyy/MM/dd HH:mm:ss}】";
                            break;
                    }
                    this.Invoke(() => pbAlarmReport.Visible = true);

                    DataTable productDataTable = new DataTable();
                    DataTable yieldDataTable = new DataTable();
                    // The totals key is added first with an empty placeholder, so it enumerates
                    // before every detail entry. InitDataGridView reads the totals by position 0
                    // and builds radio buttons from position 1 on. Its value is replaced once the
                    // totals are complete.
                    Dictionary<string, DataTable[]> dataTables = new Dictionary<string, DataTable[]>()
                    {
                        { GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "totaldataTableName" }), new DataTable[] { } }
                    };
                    if (!multisearch)
                    {
                        // Passes null before the local query, where the batch path passes each
                        // file's path instead.
                        _processReportManager.SwitchDispDatas(null);
                        (productDataTable, yieldDataTable) =
                       await _processReportManager.GetProcessReport(productDataTable, yieldDataTable, startTime, endTime, status, GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "detaildataTableExtension" }));
                        DataTable detailDataTable = await _processReportManager.GetProcessUnitReport(startTime, endTime);

                        productDataTable.TableName = dataTableName;
                        detailDataTable.TableName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "detaildataTableExtension" }) + dataTableName;
                        // The detail table must have at least three columns and one row. The last
                        // row is treated as the sum row and its first cell receives the sum label.
                        // Any shortfall throws into the outer catch.
                        detailDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColUnitNo" });
                        detailDataTable.Columns[1].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColNGCount" });
                        detailDataTable.Columns[2].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColSum" });
                        detailDataTable.Rows[detailDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColSum" });
                        dataTables.Add(GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "detaildataTableName" }), new DataTable[] { detailDataTable });

                        (productDataTable, yieldDataTable) = _processReportManager.UpdateTablesStatistics(productDataTable, yieldDataTable);


                        // Renaming and labeling happen after UpdateTablesStatistics, so they apply
                        // to the tables it returns. The first column gets the device label, and
                        // the last column and last row of the product table get the sum label.
                        productDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColDeviceNo" });

                        productDataTable.Columns[productDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColSum" });
                        productDataTable.Rows[productDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColSum" });

                        // The yield table's last column and last row get the average label instead
                        // of the sum label.
                        yieldDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColDeviceNo" });
                        yieldDataTable.Columns[yieldDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColAvg" });
                        yieldDataTable.Rows[yieldDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColAvg" });
                        dataTables[GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "totaldataTableName" })] = new DataTable[] { productDataTable, yieldDataTable };
                        // The result is published only here, after every table is complete.
                        _dataTables = dataTables;

                        // InitDataGridView touches controls and needs the UI thread. Invoke runs
                        // it there and waits for it.
                        this.Invoke(() => InitDataGridView(_dataTables, string.Empty));
                    }
                    else
                    {
                        //批量分析
                        using OpenFileDialog fileDialog = new OpenFileDialog();
                        // The dialog is created on this pool thread but shown inside the Invoke
                        // below, on the UI thread.
                        fileDialog.Title = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "openfileDialogTitle" });
                        fileDialog.Filter = $"db Files|*.db";
                        fileDialog.Multiselect = true;
                        DialogResult dialogResult = DialogResult.Cancel;
                        this.Invoke(() =>
                      {
                          DialogResult result = DialogResult.No;
                          // When files from an earlier batch are stored, the user is asked whether
                          // to reuse them. Yes skips the file dialog and reloads the same paths.
                          // No, or having no stored files, opens the dialog.
                          if (_multiDataFiles.Count > 0)
                          {
                              result = new ThemeMessageBox().Show(string.Format(GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning7", "Message" }), string.Join("，", _multiDataFilenames)),
                           MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                          }
                          if (result == DialogResult.No)
                          {
                              dialogResult = fileDialog.ShowDialog();
                              if (dialogResult == DialogResult.OK)
                              {
                                  // Both lists are cleared only when new files are picked, so
                                  // canceling the dialog keeps the earlier batch for the next
                                  // prompt. The names are filled in again during the loop below.
                                  _multiDataFiles.Clear();
                                  _multiDataFilenames.Clear();
                                  _multiDataFiles.AddRange(fileDialog.FileNames);
                              }
                          }
                          else
                          {
                              dialogResult = DialogResult.OK;
                          }
                      });
                        // A canceled dialog loads nothing. It only reaches the final step that
                        // hides the progress bar.
                        if (dialogResult == DialogResult.OK)
                        {
                            // Counts only the files that pass the database check and is passed to
                            // GetProcessReport, so the first accepted file gets 0, the next 1, and
                            // so on.
                            int index = 0;
                            StringBuilder errortables = new StringBuilder();
                            foreach (var FileName in _multiDataFiles)
                            {
                                // The name is the file name up to its first dot. For example,
                                // "lineA.backup.db" gives "lineA". It becomes the detail entry's
                                // key and its radio button text, so two files whose names match up
                                // to the first dot give the same key.
                                var name = Path.GetFileName(FileName).Split('.').First();
                                _processReportManager.SwitchDispDatas(FileName);
                                // A file that fails the check is skipped without adding a detail
                                // entry or advancing the index, and its name is collected for the
                                // warning shown after loading.
                                if (!await _processReportManager.CheckProcessDatabase())
                                {
                                    //通知是需要这个数据库不是最新的产线里用的数据库
                                    errortables.Append(name + ",");
                                    continue;
                                }
                                (productDataTable, yieldDataTable) =
                                          await _processReportManager.GetProcessReport(productDataTable, yieldDataTable, startTime, endTime, status, name, index++);
                                // The product and yield tables are passed back in on each pass, so
                                // every accepted file adds to the same two tables.
                                DataTable detailDataTable = await _processReportManager.GetProcessUnitReport(startTime, endTime);

                                productDataTable.TableName = dataTableName;
                                detailDataTable.TableName = name + dataTableName;
                                detailDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColUnitNo" });
                                detailDataTable.Columns[1].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColNGCount" });
                                detailDataTable.Columns[2].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColSum" });
                                detailDataTable.Rows[detailDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessUnitReport", "ColSum" });
                                dataTables.Add(name, new DataTable[] { detailDataTable });
                                // Stops adding once there are as many names as paths, so reusing a
                                // stored batch does not list the names twice in the next prompt.
                                if (_multiDataFilenames.Count < _multiDataFiles.Count)
                                    _multiDataFilenames.Add(name);
                            }

                            (productDataTable, yieldDataTable) = _processReportManager.UpdateTablesStatistics(productDataTable, yieldDataTable);

                            productDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColDeviceNo" });

                            productDataTable.Columns[productDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColSum" });
                            productDataTable.Rows[productDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColSum" });

                            yieldDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColDeviceNo" });
                            yieldDataTable.Columns[yieldDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColAvg" });
                            yieldDataTable.Rows[yieldDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "ProcessReportTable", "ColAvg" });
                            // The totals are finished after the loop, once the tables from every
                            // accepted file are in place.
                            dataTables[GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "totaldataTableName" })] = new DataTable[] { productDataTable, yieldDataTable };
                            _dataTables = dataTables;

                            this.Invoke(() =>
                            {
                                InitDataGridView(_dataTables, string.Empty);
                                // When any file was rejected, the stored paths are cleared. The
                                // next batch then opens the file dialog directly, without the
                                // reuse prompt.
                                if (errortables.Length > 0)
                                {
                                    _multiDataFiles.Clear();
                                    new ThemeMessageBox().Show(
                                              string.Format(GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning8", "Message" }), errortables.ToString().TrimEnd(',')),
                                              GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning8", "Title" }),
                                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            });
                        }
                    }
                    // Hides the bar after a completed load; the early returns in the switch leave
                    // before it is shown.
                    this.Invoke(() => pbAlarmReport.Visible = false);
                }
            }
            catch (Exception exp)
            {
                // Any failure, including a missing sum row or a duplicate file key, hides the
                // progress bar and is shown. The earlier grid contents stay in place.
                System.Diagnostics.Debug.WriteLine(exp.Message);
                _logger?.LogError(exp.Message + Environment.NewLine + exp.StackTrace);
                this.Invoke(() => pbAlarmReport.Visible = false);
                this.Invoke(() => new ThemeMessageBox().Show(exp.Message, MessageBoxButtons.OK, MessageBoxIcon.Error));
            }
        }

        /// <summary>
        /// With an empty tableName it rebuilds everything from entry 0 and adds the detail radio
        /// buttons. With a key it shows that detail table in DgvSub. The copying runs on a pool
        /// thread, and the binding is posted back to the UI thread with BeginInvoke. It is async
        /// void, so callers cannot wait for it to finish.
        /// </summary>
        private async void InitDataGridView(Dictionary<string, DataTable[]> dataTables, string tableName)
        {
            try
            {
                DataTable lotDataTable = null;
                if (string.IsNullOrWhiteSpace(tableName))
                {
                    //生产数据
                    KeyValuePair<string, DataTable[]> totalDatas = dataTables.ElementAt(0);
                    // BeginInvoke queues the radio rebuild, so it runs after the current UI
                    // message, not before the table copy starts.
                    this.BeginInvoke(() =>
                    {
                        flpRadio.Controls.Clear();
                        // Starts at 1 to skip the totals entry. Each radio button's text is its
                        // dictionary key, and radioButton_CheckedChanged uses that text to look
                        // the table up again.
                        for (int i = 1; i < dataTables.Count; i++)
                        {
                            RadioButton radioButton = new RadioButton() { Text = dataTables.ElementAt(i).Key, AutoSize = true };
                            radioButton.CheckedChanged += radioButton_CheckedChanged;
                            flpRadio.Controls.Add(radioButton);
                        }

                        // A new radio button starts unchecked. Setting it false and then true
                        // makes sure CheckedChanged fires, so DgvSub fills with the first detail
                        // table at once.
                        if (flpRadio.Controls.Count > 0)
                        {
                            (flpRadio.Controls[0] as RadioButton).Checked = false;
                            (flpRadio.Controls[0] as RadioButton).Checked = true;
                        }
                    });
                    await Task.Run(() =>
                    {
                        // Clone copies the schema without any rows. This matters because a
                        // column's DataType can be changed only while the table has no data.
                        DataTable productDataTable = totalDatas.Value[0].Clone();
                        DataTable yieldDataTable = totalDatas.Value[1].Clone();
                        // Retypes the count columns between the device column and the sum column
                        // to int. Each value copied in afterwards is converted to int, and a value
                        // that cannot be converted throws.
                        for (int i = 1; i < productDataTable.Columns.Count - 1; i++)
                        {
                            productDataTable.Columns[i].DataType = typeof(int);
                        }
                        // Stops one row short to leave out the sum row. For example, 4 rows copy
                        // rows 0 to 2. The yield table is read with the same index, so it must
                        // have at least as many rows as the product table minus one.
                        for (int i = 0; i < totalDatas.Value[0].Rows.Count - 1; i++)
                        {
                            DataRow dataRow1 = productDataTable.NewRow();
                            for (int j = 0; j < totalDatas.Value[0].Columns.Count; j++)
                            {
                                dataRow1[j] = totalDatas.Value[0].Rows[i][j];
                            }
                            productDataTable.Rows.Add(dataRow1);

                            DataRow dataRow2 = yieldDataTable.NewRow();
                            for (int j = 0; j < totalDatas.Value[1].Columns.Count; j++)
                            {
                                dataRow2[j] = totalDatas.Value[1].Rows[i][j];
                            }
                            yieldDataTable.Rows.Add(dataRow2);
                        }

                        return (productDataTable, yieldDataTable);
                    }).ContinueWith(task =>
                    {
                        this.BeginInvoke(() =>
                        {
                            DgvMain.DataSource = null;
                            DgvMain2.DataSource = null;
                            // Grids are cleared first and rebound only when the product copy has
                            // columns and rows, so an empty result leaves both grids empty.
                            if (task.Result.Item1.Columns.Count > 0 && task.Result.Item1.Rows.Count > 0)
                            {
                                DgvMain.DataSource = task.Result.Item1;
                                DgvMain2.DataSource = task.Result.Item2;

                                // Hides the last column, which holds the sum in the product grid
                                // and the average in the yield grid. The totals still go into the
                                // export through _dataTables.
                                DgvMain.Columns[DgvMain.ColumnCount - 1].Visible = false;
                                DgvMain2.Columns[DgvMain2.ColumnCount - 1].Visible = false;
                                // Freezes the device column so it stays visible while the count
                                // columns scroll sideways.
                                DgvMain.Columns[0].Frozen = true;
                                DgvMain2.Columns[0].Frozen = true;
                                DgvMain.DefaultCellStyle = new DataGridViewCellStyle(DgvMain.DefaultCellStyle) { Alignment = DataGridViewContentAlignment.MiddleCenter };
                                DgvMain2.DefaultCellStyle = new DataGridViewCellStyle(DgvMain2.DefaultCellStyle) { Alignment = DataGridViewContentAlignment.MiddleCenter };
                            }
                            DgvMain.Refresh();
                            DgvMain2.Refresh();
                        });
                    });
                    return;
                }
                // The key comes from a radio button's text. It can miss if the radio buttons and
                // _dataTables no longer match, and then an error box is shown instead.
                if (dataTables.ContainsKey(tableName))
                {
                    DataTable[] pairval = dataTables[tableName];
                    lotDataTable = pairval[0];
                }
                else
                {
                    this.BeginInvoke(() =>
                    {
                        new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageInfo1", "Message" }),
                            GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageInfo1", "Title" }), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    });
                    return;
                }

                await Task.Run(() =>
                {
                    // Copy keeps the stored table, which the export uses, intact. Only the copy
                    // loses its last row, the sum row.
                    var pd = lotDataTable.Copy();
                    pd.Rows.RemoveAt(pd.Rows.Count - 1);
                    return pd;
                }).ContinueWith(task =>
                {
                    this.BeginInvoke(() =>
                    {
                        DgvSub.DataSource = null;
                        DgvSub.DataSource = task.Result;
                        DgvSub.Columns[0].Frozen = true;
                        DgvSub.DefaultCellStyle = new DataGridViewCellStyle(DgvSub.DefaultCellStyle) { Alignment = DataGridViewContentAlignment.MiddleCenter };
                        DgvSub.Refresh();
                    });
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// CheckedChanged fires both on the radio button being unchecked and on the one being
        /// checked. Only the checked one reloads, so switching the selection loads DgvSub once.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rdb = sender as RadioButton;
                if (rdb.Checked)
                {
                    InitDataGridView(_dataTables, rdb.Text);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private async void BtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabling the button keeps a second click from starting another load while one
                // is running.
                BtnSearch.Enabled = false;
                await LoadDataListAsync(false);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            // Placed after the try, so the button comes back even when the load throws.
            BtnSearch.Enabled = true;
        }
        private async void BtnMultiSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled for the same reason, so a second batch cannot start, or open a second
                // file dialog, while one is running.
                BtnMultiSearch.Enabled = false;
                await LoadDataListAsync(true);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            BtnMultiSearch.Enabled = true;
        }

        /// <summary>
        /// Runs on the UI thread, so it reads the pickers and the combo box directly. It suggests a
        /// file name from the mode and the range, then writes _dataTables. It exports the last
        /// completed load, whatever the pickers show now.
        /// </summary>
        private void BtnMultiExport_Click(object sender, EventArgs e)
        {
            try
            {
                BtnMultiExport.Enabled = false;

                int statusValue = Convert.ToInt32(CbbStutas.SelectedValue);
                string headTitle = string.Empty;
                string timeFilepath = string.Empty;
                if (statusValue >= 0)
                {
                    DateTime startTime = dtpStartTime.Value;
                    DateTime endTime = dtpEndTime.Value;
                    // This unboxing cast works only if ReportSegmentType's underlying type matches
                    // the ushort stored in each pair's Value.
                    ReportSegmentType status = (ReportSegmentType)CbbStutas.SelectedValue;
                    switch (status)
                    {
                        case ReportSegmentType.每180分钟:
                            // The suggested file name reuses the title text of the matching range
                            // warning from LoadDataAsync, followed by the range.
                            headTitle = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning2", "Title" });
                            // Uses dots between hours, minutes and seconds because Windows file
                            // names cannot contain ':'. Day-level modes keep only the dates.
                            timeFilepath = $"{headTitle}【{startTime:yyyy-MM-dd HH.mm.ss}-{endTime:yyyy-MM-dd HH.mm.ss}】";
                            break;
                        case ReportSegmentType.日报:
                            headTitle = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning3", "Title" });
                            timeFilepath = $"{headTitle}【{startTime:yyyy-MM-dd}-{endTime:yyyy-MM-dd}】";
                            break;
                        case ReportSegmentType.周报:
                            headTitle = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning4", "Title" });
                            timeFilepath = $"{headTitle}【{startTime:yyyy-MM-dd}-{endTime:yyyy-MM-dd}】";
                            break;
                        case ReportSegmentType.月报:
                            headTitle = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning5", "Title" });
                            timeFilepath = $"{headTitle}【{startTime:yyyy-MM-dd}-{endTime:yyyy-MM-dd}】";
                            break;
                        case ReportSegmentType.时间区间:
                            headTitle = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageWarning6", "Title" });
                            timeFilepath = $"{headTitle}【{startTime:yyyy-MM-dd HH.mm.ss}-{endTime:yyyy-MM-dd HH.mm.ss}】";
                            break;
                    }
                }

                //配置保存EXCEL对话框
                using var saveFileDialog = new SaveFileDialog()
                {
                    Title = GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "savefileDialogTitle" }),
                    Filter = "Excel File|*.xlsx"
                };
                // With no matching mode the title stays empty, and the dialog opens without a
                // suggested name.
                if (!string.IsNullOrWhiteSpace(headTitle))
                {
                    saveFileDialog.FileName = timeFilepath;
                }
                // Canceling the dialog writes nothing. The inner catch shows any export error to
                // the user, so it does not reach the outer catch, which only logs.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //保存Excel表格
                    try
                    {

                        // Every entry in _dataTables is exported, including the sum and average
                        // rows hidden in the grids. Any failure is shown to the user.
                        ExcelExtension.ExportMultiTableInMultiSheet(saveFileDialog.FileName, _dataTables);
                        new ThemeMessageBox().Show(
                            GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageInfo2", "Message" }),
                            GlobalInternationalizationManager.Language.Get(new[] { LanguageRoot, LanguagePage, "MessageInfo2", "Title" }),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception exce)
                    {
                        new ThemeMessageBox().Show(exce.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            // Re-enables the button after every click, including failed exports and cancels,
            // without checking the user's role again.
            BtnMultiExport.Enabled = true;
        }
    }
}
