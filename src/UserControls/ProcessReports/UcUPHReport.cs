/*
 * Builds per-device output and yield reports for a chosen time range and segment mode, shows them
 * in two stacked grids that scroll together, and exports them to Excel. A search checks the range
 * against the limit for the selected segment. It then asks the process report manager for the
 * tables, from the local data or from each chosen .db file, relabels their first and total
 * columns, stores them in _dataTables and passes them to InitDataGridView. InitDataGridView copies
 * the tables on a worker thread and binds the copies back on the UI thread. Export writes whatever
 * _dataTables held after the last search. Load does the wiring that searches and language or login
 * events depend on, and OnHandleDestroyed removes the event subscriptions.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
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

#endregion

namespace Garretor.Dispenser.UI.UserControls.ProcessReports;

/// <summary>
/// Lifecycle: the constructor resolves the logger and manager, Load wires controls and global
/// events, then any number of searches and exports run, and handle destruction unhooks the events.
/// </summary>
public class UcUPHReport : ThemeUserControl
{
    private ILogger _logger;
    /// <summary>
    /// Resolved by name from the global manager registry. Each search sets this manager's data
    /// source before it queries, so one instance serves both local and multi-file searches.
    /// </summary>
    private readonly IProcessReportManager _processReportManager;
    /// <summary>
    /// Holds the result of the last search as one entry, keyed by the localized total caption, with
    /// the product table first and the yield table second. Display and export both read it, and it
    /// stays null until a search reaches its assignment.
    /// </summary>
    private Dictionary<string, DataTable[]> _dataTables;
    private Button BtnMultiExport;
    private Button BtnMultiSearch;
    private Label label1;
    private Label label2;
    private DateTimePicker dtpStartTime;
    private ProgressBar pbAlarmReport;
    private SplitContainer splitContainer1;
    private Label label3;
    private Button BtnSearch;
    private ComboBox CbbStutas;
    private TableLayoutPanel tlpHeader;
    private DateTimePicker dtpEndTime;
    private TableLayoutPanel tlpMain;
    private DataGridView DgvMain;
    private Label label4;
    private TableLayoutPanel tlpMain2;
    private DataGridView DgvMain2;
    private Label label5;
    /// <summary>
    /// Full paths of the .db files picked for a multi search. They are kept between searches so the
    /// same set can be queried again, replaced when a new set is picked, and cleared when any file
    /// fails the database check.
    /// </summary>
    private List<string> _multiDataFiles = new();
    /// <summary>
    /// Short names of the picked files that passed the database check, listed in the prompt that
    /// offers to reuse the set.
    /// </summary>
    private List<string> _multiDataFilenames = new();

    /// <summary>
    /// Failures during construction are written to debug output and, when the logger exists, to the
    /// log; they are not rethrown.
    /// </summary>
    public UcUPHReport()
    {
        try
        {
            // The logger is created first so that a failure in the later steps can still be
            // logged; the null-conditional calls cover a failure here.
            _logger = LoggerFactory.Instance.CreateLogger<UcUPHReport>();
            _processReportManager = GlobalManager.Instance.GetManager<IProcessReportManager>("ProcessReportManager");

            InitializeComponent();
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
        }
    }

    private void UcUPHReport_Load(object sender, EventArgs e)
    {
        try
        {
            // Runtime setup only: in the designer, no global managers or language services are
            // touched.
            if (DesignMode == false)
            {
                var now = DateTime.Now.Date; //以系统时间为当天的开始结束时间
                dtpStartTime.Value = now; //给控件绑定默认值
                // The default range runs from today's midnight to the next midnight, exactly 24
                // hours. Every span check in LoadDataListAsync rejects only spans strictly greater
                // than its limit (24 hours, 10, 56, 186 or 5 days), so this default passes all of
                // them.
                dtpEndTime.Value = now.AddDays(1);

                CbbStutas.DisplayMember = "Key";
                CbbStutas.ValueMember = "Value";
                var statusDic = EnumExtension.ToNumList<ReportSegmentType, ushort>();
                // The list holds string/ushort pairs, and SetView casts the DataSource back to
                // that element type, so both must change together.
                CbbStutas.DataSource = statusDic;
                // The second entry is selected by default; which segment that is depends on the
                // order ToNumList returns.
                CbbStutas.SelectedIndex = 1;

                //Start 解决dataGridView卡顿
                DgvMain.SetDoubleBuffered(true);
                DgvMain2.SetDoubleBuffered(true);
                // The yield grid has no scroll bars of its own, so the handler below is the only
                // thing that moves it, mirroring the output grid.
                DgvMain2.ScrollBars = ScrollBars.None;
                DgvMain.Scroll += (sen, arg) =>
                {
                    if (arg.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                    {
	                    // The pixel offset is copied so that the columns of both grids stay
	                    // aligned while scrolling sideways.
	                    DgvMain2.HorizontalScrollingOffset = arg.NewValue;
					}
                    else
                    {
                        // The yield grid follows the row the output grid now shows first. This
                        // assumes the yield grid has at least as many rows as the output grid.
                        DgvMain2.FirstDisplayedScrollingRowIndex = DgvMain.FirstDisplayedScrollingRowIndex;
                    }
                };
                //End 解决dataGridView卡顿
                
                GlobalInternationalizationManager.Language.OnLanguageChanged += Language_OnLanguageChanged;
                // SetView must run after the DataSource is assigned, because it reads that list to
                // localize its keys.
                SetView();

                if (GlobalUserManager.Instance != null)
                {
                    // Export starts disabled, so it stays off when there is no current user.
                    BtnMultiExport.Enabled = false;
                    // Export is allowed only for roles above Operator. The same rule is applied again
                    // on every login and logout change.
                    if (GlobalUserManager.Instance.CurrentUserInfo != null && GlobalUserManager.Instance.CurrentUserInfo.Role > UserRole.Operator)
                    {
                        BtnMultiExport.Enabled = true;
                    }

                    GlobalUserManager.Instance.OnUserLoginChanged += Instance_OnUserLoginChanged;
                    GlobalUserManager.Instance.OnUserLogoutChanged += Instance_OnUserLogoutChanged;
                }
            }
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
        }
    }

    /// <summary>
    /// The manager events and the language event subscribed in Load are unhooked here so a
    /// destroyed control is not called back.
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
    /// The role is read from the manager's current user rather than from the event argument; with
    /// no current user, export stays disabled.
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
    /// Uses the same role rule as login. If CurrentUserInfo is null after the logout, the button
    /// stays disabled.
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

    private void SetView()
    {
        // Invoke runs the update on the control's thread whichever thread raised the language
        // event. It needs the control's handle, which exists from Load onward.
        this.Invoke(() =>
        {
            label2.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(label2));
            label1.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(label1));
            label3.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(label3));
            label4.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(label4));
            label5.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(label5));
            BtnSearch.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(BtnSearch));
            BtnMultiSearch.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(BtnMultiSearch));
            BtnMultiExport.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), nameof(BtnMultiExport));

            // From the second call on, the current list already holds localized keys. Each new key
            // is built only from item.Value, so repeated language changes replace the prefix
            // instead of stacking it.
            var statusList = (IList<KeyValuePair<string, ushort>>)CbbStutas.DataSource;
            IList<KeyValuePair<string, ushort>> statusListLang = new List<KeyValuePair<string, ushort>>();
            foreach (var item in statusList)
            {
                var key = String.Empty;
                if (item.Value >= 0)
                {
                    // For a value of 2 whose translated text is X, the shown key becomes "2:X".
                    // The numeric Value stays the same, which is what searches read.
                    key = $"{item.Value}:{GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(ReportSegmentType), item.Value.ToString())}";
                }

                if (string.IsNullOrWhiteSpace(key))
                {
                    statusListLang.Add(new(item.Key, item.Value));
                }
                else
                {
                    statusListLang.Add(new(key, item.Value));
                }
            }

            // Replacing the DataSource resets the selected item, so the current segment choice is
            // selected again.
            var selectedIndex = CbbStutas.SelectedIndex;
            CbbStutas.DataSource = statusListLang;
            CbbStutas.SelectedIndex = selectedIndex;
        });
    }
    /// <summary>
    /// Relabels every caption and rebuilds the segment list on each language change.
    /// </summary>
    private void Language_OnLanguageChanged(object sender, string e)
    {
        SetView();
    }

    /// <summary>
    /// 加载查询结果
    /// </summary>
    public async Task LoadDataListAsync(bool multisearch)
    {
	    // Flow: check the range, read the segment, check the span for that segment, query the
	    // local data or each chosen file, relabel the totals, store the result in _dataTables and
	    // bind it. Each early return leaves the previous result and grids untouched.
	    try
	    {
		    var startTime = dtpStartTime.Value; //开始时间
		    var endTime = dtpEndTime.Value; //结束时间
		    // A start after the end is rejected before any query. An equal start and end passes.
		    if (startTime > endTime)
		    {
			    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning1", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning1", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			    return;
		    }

		    var statusValue = 0;
		    // A null SelectedValue converts to 0.
		    this.Invoke(() => { statusValue = Convert.ToInt32(CbbStutas.SelectedValue); });

		    if (statusValue >= 0)
		    {
			    var status = (ReportSegmentType)statusValue;
			    var dataTableName = string.Empty;
			    // Each segment caps the span and builds the range title for the table. A value
			    // matched by no case leaves dataTableName empty and has no span limit.
			    switch (status)
			    {
				    case ReportSegmentType.Hour1:
					    {
						    // Example: a start at 08:00 and an end at 09:00 the next day is 25
						    // hours, more than 24, so the search is refused with the warning.
						    if ((endTime - startTime) > new TimeSpan(24, 0, 0))
						    {
							    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning2", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning2", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							    return;
						    }

						    // The hour-level modes (this one and HalfMonth1) keep the time in the
						    // title, while the day, week and month modes keep only the date.
						    dataTableName = $"{GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "dataTableName")}【{startTime:yyyy/MM/dd HH:mm:ss}-{endTime:yyyy/MM/dd HH:mm:ss}】";
					    }
						    break;
					    case ReportSegmentType.Day1:
					    {
						    if ((endTime - startTime) > new TimeSpan(10, 0, 0, 0))
						    {
							    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning3", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning3", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							    return;
						    }

						    dataTableName = $"{GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "dataTableName")}【{startTime:yyyy/MM/dd}-{endTime:yyyy/MM/dd}】";
					    }
						    break;
					    case ReportSegmentType.Week1:
						    {
							    if ((endTime - startTime) > new TimeSpan(56, 0, 0, 0))
							    {
								    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning4", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning4", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								    return;
							    }

							    dataTableName = $"{GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "dataTableName")}【{startTime:yyyy/MM/dd}-{endTime:yyyy/MM/dd}】";
						    }
						    break;
					    case ReportSegmentType.Month1:
						    {
							    if ((endTime - startTime) > new TimeSpan(186, 0, 0, 0))
							    {
								    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning5", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning5", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								    return;
							    }

							    dataTableName = $"{GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "dataTableName")}【{startTime:yyyy/MM/dd}-{endTime:yyyy/MM/dd}】";
						    }
						    break;
					    case ReportSegmentType.HalfMonth1:
						    {
							    if ((endTime - startTime) > new TimeSpan(5, 0, 0, 0))
							    {
								    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning6", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning6", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								    return;
							    }

							    dataTableName = $"{GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "dataTableName")}【{startTime:yyyy/MM/dd HH:mm:ss}-{endTime:yyyy/MM/dd HH:mm:ss}】";
						    }
						    break;
			    }

			    // The progress bar is shown only after validation, so the early returns above
			    // never need to hide it.
			    this.Invoke(() => pbAlarmReport.Visible = true);
			    var productDataTable = new DataTable(); //设备产量
			    var yieldDataTable = new DataTable(); //设备良率

			    // Starts with an empty array under the total caption. The same key is overwritten
			    // below with the real pair, so the dictionary holds one entry.
			    var dataTables = new Dictionary<string, DataTable[]>
			    {
				    {GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "totaldataTableName"), new DataTable[] { }}
			    };
			    if (!multisearch)
			    {
				    _processReportManager.SwitchDispDatas(); //默认本地设备数据

				    (productDataTable, yieldDataTable) = await _processReportManager.GetUPHReport(productDataTable, yieldDataTable, startTime, endTime, status, GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "detaildataTableExtension"));
				    // TableName carries the range title built in the switch.
				    productDataTable.TableName = dataTableName;
				    (productDataTable, yieldDataTable) = _processReportManager.UpdateTablesStatistics(productDataTable, yieldDataTable);

				    // The manager's first column is renamed to the device-number caption in both
				    // tables.
				    productDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColDeviceNo");
				    productDataTable.Columns[productDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColSum");
				    // The last column and the first cell of the last row get the sum caption in
				    // the product table. The yield table gets the average caption in the same
				    // places.
				    productDataTable.Rows[productDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColSum");
				    yieldDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColDeviceNo");
				    yieldDataTable.Columns[yieldDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColAvg");
				    yieldDataTable.Rows[yieldDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColAvg");
				    dataTables[GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "totaldataTableName")] = new[] { productDataTable, yieldDataTable };
				    // Stored before binding so that export reads the same tables the grids show.
				    _dataTables = dataTables;
				    this.Invoke(() => InitDataGridView(_dataTables, string.Empty));
			    }
			    else
			    {
				    // The dialog is disposed when this branch ends.
				    using var fileDialog = new OpenFileDialog();
				    fileDialog.Title = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "openfileDialogTitle");
				    fileDialog.Filter = "db Files|*.db";
				    fileDialog.Multiselect = true;
				    var dialogResult = DialogResult.Cancel;

				    this.Invoke(() =>
				    {
					    var messageResult = DialogResult.No;
					    // When files remain from an earlier multi search, the user is asked
					    // whether to reuse them, with their short names joined by full-width
					    // commas. Answering No, or having no files yet, opens the file picker.
					    if (_multiDataFiles.Count > 0)
					    {
						    messageResult = new ThemeMessageBox().Show(string.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning7", "Message"), string.Join("，", _multiDataFilenames)), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					    }

					    if (messageResult == DialogResult.No)
					    {
						    // Shown inside Invoke so that the modal dialog runs on the UI thread.
						    // Cancelling leaves the earlier file list intact and skips the query.
						    dialogResult = fileDialog.ShowDialog();
						    if (dialogResult == DialogResult.OK)
						    {
							    // Both lists are cleared because the names refer to the old set;
							    // names are added back only for files that pass the check.
							    _multiDataFilenames.Clear();
							    _multiDataFiles.Clear();
							    _multiDataFiles.AddRange(fileDialog.FileNames);
						    }
					    }
					    else
					    {
						    // Reuse counts as a confirmed pick, so the existing _multiDataFiles
						    // are queried again.
						    dialogResult = DialogResult.OK;
					    }
				    });

				    if (dialogResult == DialogResult.OK)
				    {
					    // Counts only files that pass the database check and is passed to the
					    // manager with each one. The same two tables are passed back in on every
					    // pass, so the results of all files build up in one pair.
					    var index = 0;
					    var errortables = new StringBuilder();
					    foreach (var FileName in _multiDataFiles)
					    {
						    // The short name is the file name up to its first dot; for example,
						    // line3.backup.db gives line3.
						    var name = Path.GetFileName(FileName).Split('.').First();
						    _processReportManager.SwitchDispDatas(FileName);
						    // Each file becomes the manager's data source before it is checked. A
						    // file that fails the check is skipped and its name recorded.
						    if (await _processReportManager.CheckProcessDatabase())
						    {
							    (productDataTable, yieldDataTable) = await _processReportManager.GetUPHReport(productDataTable, yieldDataTable, startTime, endTime, status, name, index++);
							    // Reset after each query so that the table keeps the range title
							    // whatever the manager set.
							    productDataTable.TableName = dataTableName;
							    // On a reused set the names are already present, so this guard
							    // stops them from being added twice.
							    if (_multiDataFilenames.Count < _multiDataFiles.Count)
								    _multiDataFilenames.Add(name);
						    }
						    else
						    {
							    // For example, failing files a and b build "a,b,", which the
							    // report below trims to "a,b".
							    errortables.Append(name + ",");
						    }
					    }

					    (productDataTable, yieldDataTable) = _processReportManager.UpdateTablesStatistics(productDataTable, yieldDataTable);
					    // Applies the same relabelling as the local search, after the statistics
					    // are computed once over all files.
					    productDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColDeviceNo");
					    productDataTable.Columns[productDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColSum");
					    productDataTable.Rows[productDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColSum");
					    yieldDataTable.Columns[0].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColDeviceNo");
					    yieldDataTable.Columns[yieldDataTable.Columns.Count - 1].ColumnName = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColAvg");
					    yieldDataTable.Rows[yieldDataTable.Rows.Count - 1][0] = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "UPHReportTable", "ColAvg");
					    dataTables[GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "totaldataTableName")] = new[] { productDataTable, yieldDataTable };
					    _dataTables = dataTables;
					    this.Invoke(() =>
					    {
						    InitDataGridView(_dataTables, string.Empty);
						    if (errortables.Length > 0)
						    {
							    // Clearing the file list after any failure means the next multi
							    // search skips the reuse prompt and opens the file picker.
							    _multiDataFiles.Clear();
							    MessageBox.Show(string.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning8", "Message"), errortables.ToString().TrimEnd(',')), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning8", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						    }
					    });
				    }
			    }

			    // Hidden on both the local and multi-file paths. A cancelled file pick also
			    // reaches this line.
			    this.Invoke(() => pbAlarmReport.Visible = false);
		    }
	    }
	    catch (Exception ex)
	    {
		    Debug.WriteLine(ex.Message);
		    _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
		    // On an exception the bar is hidden here, because the normal hiding line is skipped.
		    this.Invoke(() => pbAlarmReport.Visible = false);
		    new ThemeMessageBox().Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
	    }
	}

    /// <summary>
    /// 加载查询结果到dataGridView
    /// </summary>
    /// <param name="dataTables"></param>
    /// <param name="tableName"></param>
    private async void InitDataGridView(Dictionary<string, DataTable[]> dataTables, string tableName)
    {
	    // Only an empty tableName is handled: the first dictionary entry is copied off the UI
	    // thread into display tables without the final row, and then bound on the UI thread. A
	    // non-empty tableName does nothing.
	    try
	    {
		    if (string.IsNullOrWhiteSpace(tableName))
		    {
			    // Reads the first entry in the dictionary, which is the total pair built by
			    // LoadDataListAsync.
			    var totalDatas = dataTables.ElementAt(0);
			    await Task.Run(() =>
			    {
				    // Clone copies the schema without the rows, so the column types can still be
				    // changed before any row is added.
				    var productDataTable = totalDatas.Value[0].Clone();
				    var yieldDataTable = totalDatas.Value[1].Clone();
				    // The data columns between the device-number column and the last column are
				    // retyped to int, so the grid sorts them as numbers; the first and last
				    // columns keep their types.
				    for (var i = 1; i < productDataTable.Columns.Count - 1; i++)
				    {
					    productDataTable.Columns[i].DataType = typeof(int);
				    }

				    // The loop stops one row early, so the total or average row is left out of the
				    // display while it stays in _dataTables for export. This assumes the yield
				    // table has at least as many rows as the product table.
				    for (var r = 0; r < totalDatas.Value[0].Rows.Count - 1; r++)
				    {
					    var productRow = productDataTable.NewRow();
					    for (var c = 0; c < totalDatas.Value[0].Columns.Count; c++)
					    {
						    productRow[c] = totalDatas.Value[0].Rows[r][c];
					    }

					    productDataTable.Rows.Add(productRow);

					    var yieldRow = yieldDataTable.NewRow();
					    for (var c = 0; c < totalDatas.Value[1].Columns.Count; c++)
					    {
						    yieldRow[c] = totalDatas.Value[1].Rows[r][c];
					    }

					    yieldDataTable.Rows.Add(yieldRow);
				    }

				    // Returns a named tuple, which the continuation reads by field name.
				    return (productDataTable, yieldDataTable);
			    }).ContinueWith(task =>
			    {
				    // The continuation may run on a pool thread, so binding is posted back to the
				    // UI thread.
				    this.BeginInvoke(() =>
				    {
					    // Both grids are unbound first, so an empty result leaves them blank
					    // instead of showing stale data.
					    DgvMain.DataSource = null;
					    DgvMain2.DataSource = null;
					    // Only a product table with both columns and rows is bound; the yield grid
					    // follows whatever the product check decides.
					    if (task.Result.productDataTable.Columns.Count > 0 && task.Result.productDataTable.Rows.Count > 0)
					    {
						    DgvMain.DataSource = task.Result.productDataTable;
						    DgvMain2.DataSource = task.Result.yieldDataTable;
						    // The last column, labelled with the total or average caption, is
						    // hidden in both grids.
						    DgvMain.Columns[DgvMain.ColumnCount - 1].Visible = false;
						    DgvMain2.Columns[DgvMain2.ColumnCount - 1].Visible = false;
						    // The device-number column is frozen so it stays in view while the
						    // grid scrolls sideways.
						    DgvMain.Columns[0].Frozen = true;
						    DgvMain2.Columns[0].Frozen = true;
						    // A new style is built from the current one so that only the alignment
						    // changes.
						    DgvMain.DefaultCellStyle = new(DgvMain.DefaultCellStyle)
						    {
							    Alignment = DataGridViewContentAlignment.MiddleCenter
						    };
						    DgvMain2.DefaultCellStyle = new(DgvMain2.DefaultCellStyle)
						    {
							    Alignment = DataGridViewContentAlignment.MiddleCenter
						    };
					    }

					    // Both grids are redrawn whether or not data was bound.
					    DgvMain.Refresh();
					    DgvMain2.Refresh();
				    });
			    });
		    }
	    }
	    catch (Exception ex)
	    {
		    Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
		    _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
	    }
	}

	/// <summary>
	/// 查询本地数据
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private async void BtnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // The button is re-enabled after the query ends, so a second search cannot run
            // alongside it.
            BtnSearch.Enabled = false;
            await LoadDataListAsync(false);
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
        }

        // Outside the try, so the button is re-enabled even after an exception.
        BtnSearch.Enabled = true;
    }

    /// <summary>
    /// 查询批量数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private async void BtnMultiSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // Disabled during the query for the same reason as the local search button, and
            // re-enabled below whatever the outcome.
            BtnMultiSearch.Enabled = false;
            await LoadDataListAsync(true);
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
        }

        BtnMultiSearch.Enabled = true;
    }

    /// <summary>
    /// 导出查询数据
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnMultiExport_Click(object sender, EventArgs e)
    {
        try
        {
            // Disabled while the save dialog and the export run, and re-enabled at the end of the
            // method.
            BtnMultiExport.Enabled = false;
            // A negative value skips the title, leaving the save dialog without a suggested file
            // name.
            var statusValueCombox = Convert.ToInt32(CbbStutas.SelectedValue);
            var mergeCellTitle = string.Empty;
            var title = string.Empty;
            if (statusValueCombox >= 0)
            {
                var startTime = dtpStartTime.Value; //开始时间
                var endTime = dtpEndTime.Value; //结束时间
                // The boxed ushort SelectedValue unboxes to the enum, whose underlying type is ushort.
                var status = (ReportSegmentType)CbbStutas.SelectedValue;
                switch (status)
                {
                    case ReportSegmentType.Hour1:
                        mergeCellTitle = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning2", "Title");
                        // Times use dots instead of colons so that the title can serve as a
                        // Windows file name, for example "…【… 08.00.00-… 09.00.00】".
                        title = $"{mergeCellTitle}【{startTime:yyyy-MM-dd HH.mm.ss}-{endTime:yyyy-MM-dd HH.mm.ss}】";
                        break;
                    case ReportSegmentType.Day1:
                        mergeCellTitle = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning3", "Title");
                        title = $"{mergeCellTitle}【{startTime:yyyy-MM-dd}-{endTime:yyyy-MM-dd}】";
                        break;
                    case ReportSegmentType.Week1:
                        mergeCellTitle = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning4", "Title");
                        title = $"{mergeCellTitle}【{startTime:yyyy-MM-dd}-{endTime:yyyy-MM-dd}】";
                        break;
                    case ReportSegmentType.Month1:
                        mergeCellTitle = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning5", "Title");
                        title = $"{mergeCellTitle}【{startTime:yyyy-MM-dd}-{endTime:yyyy-MM-dd}】";
                        break;
                    case ReportSegmentType.HalfMonth1:
                        mergeCellTitle = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageWarning6", "Title");
                        title = $"{mergeCellTitle}【{startTime:yyyy-MM-dd HH.mm.ss}-{endTime:yyyy-MM-dd HH.mm.ss}】";
                        break;
                }
            }

            // The dialog is disposed when the method returns.
            using var fileDialog = new SaveFileDialog();
            fileDialog.Title = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "savefileDialogTitle");
            fileDialog.Filter = "Excel File|*.xlsx";
            if (!string.IsNullOrWhiteSpace(mergeCellTitle))
            {
                // The suggested name is set only when a segment case produced a caption.
                fileDialog.FileName = title;
            }

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    //导出所有表格数据
                    ExcelExtension.ExportMultiTableInMultiSheet(fileDialog.FileName, _dataTables);
                    //弹框提示
                    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageInfo2", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcUPHReport), "MessageInfo2", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    // Any failure, such as a file open in another program or no search yet, gets
                    // a message box.
                    new ThemeMessageBox().Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
        }

        BtnMultiExport.Enabled = true;
    }

    #region AutoGenerateCode
    /// <summary>
    /// Designer container for components. It stays null unless components are added to it, and
    /// Dispose checks for that.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Disposes the designer components only on an explicit dispose, then lets the base class
    /// release the controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: a seven-column header table holds the two date pickers, the segment list
    /// and three buttons. Below it, a horizontal split puts the output grid above the yield grid,
    /// each under a caption label. A hidden marquee progress bar sits at the bottom right.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle Guna2DataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle Guna2DataGridViewCellStyle2 = new DataGridViewCellStyle();
        this.BtnMultiExport = new System.Windows.Forms.Button();
        this.BtnMultiSearch = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
        this.pbAlarmReport = new System.Windows.Forms.ProgressBar();
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
        this.DgvMain = new System.Windows.Forms.DataGridView();
        this.label4 = new System.Windows.Forms.Label();
        this.tlpMain2 = new System.Windows.Forms.TableLayoutPanel();
        this.DgvMain2 = new System.Windows.Forms.DataGridView();
        this.label5 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.BtnSearch = new System.Windows.Forms.Button();
        this.CbbStutas = new System.Windows.Forms.ComboBox();
        this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
        this.tlpHeader = new System.Windows.Forms.TableLayoutPanel();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.tlpMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.DgvMain)).BeginInit();
        this.tlpMain2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.DgvMain2)).BeginInit();
        this.tlpHeader.SuspendLayout();
        this.SuspendLayout();
        // 
        // BtnMultiExport
        // 
        this.BtnMultiExport.Font = new System.Drawing.Font("宋体", 12F);
        this.BtnMultiExport.Location = new System.Drawing.Point(789, 1);
        this.BtnMultiExport.Margin = new System.Windows.Forms.Padding(4, 1, 4, 1);
        this.BtnMultiExport.Name = "BtnMultiExport";
        this.BtnMultiExport.Size = new System.Drawing.Size(155, 30);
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
        this.BtnMultiSearch.Size = new System.Drawing.Size(132, 30);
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
        this.label1.Location = new System.Drawing.Point(4, 38);
        this.label1.Margin = new System.Windows.Forms.Padding(4);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(57, 27);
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
        this.label2.Size = new System.Drawing.Size(57, 26);
        this.label2.TabIndex = 1;
        this.label2.Text = "开始:";
        this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // dtpStartTime
        // 
        this.dtpStartTime.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.dtpStartTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
        this.dtpStartTime.Font = new System.Drawing.Font("宋体", 12F);
        this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dtpStartTime.Location = new System.Drawing.Point(69, 4);
        this.dtpStartTime.Margin = new System.Windows.Forms.Padding(4);
        this.dtpStartTime.Name = "dtpStartTime";
        this.dtpStartTime.Size = new System.Drawing.Size(192, 26);
        this.dtpStartTime.TabIndex = 3;
        // 
        // pbAlarmReport
        // 
        this.pbAlarmReport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.pbAlarmReport.Location = new System.Drawing.Point(475, 604);
        this.pbAlarmReport.Margin = new System.Windows.Forms.Padding(10);
        this.pbAlarmReport.MarqueeAnimationSpeed = 20;
        this.pbAlarmReport.Name = "pbAlarmReport";
        this.pbAlarmReport.Size = new System.Drawing.Size(472, 23);
        this.pbAlarmReport.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        this.pbAlarmReport.TabIndex = 19;
        this.pbAlarmReport.Value = 10;
        this.pbAlarmReport.Visible = false;
        // 
        // splitContainer1
        // 
        this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.splitContainer1.Location = new System.Drawing.Point(0, 69);
        this.splitContainer1.Name = "splitContainer1";
        this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainer1.Panel1
        // 
        this.splitContainer1.Panel1.Controls.Add(this.tlpMain);
        // 
        // splitContainer1.Panel2
        // 
        this.splitContainer1.Panel2.Controls.Add(this.tlpMain2);
        this.splitContainer1.Size = new System.Drawing.Size(960, 571);
        this.splitContainer1.SplitterDistance = 282;
        this.splitContainer1.TabIndex = 20;
        // 
        // tlpMain
        // 
        this.tlpMain.ColumnCount = 1;
        this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpMain.Controls.Add(this.DgvMain, 0, 1);
        this.tlpMain.Controls.Add(this.label4, 0, 0);
        this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tlpMain.Location = new System.Drawing.Point(0, 0);
        this.tlpMain.Margin = new System.Windows.Forms.Padding(4);
        this.tlpMain.Name = "tlpMain";
        this.tlpMain.RowCount = 2;
        this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpMain.Size = new System.Drawing.Size(960, 282);
        this.tlpMain.TabIndex = 0;
        // 
        // DgvMain
        // 
        this.DgvMain.AllowUserToAddRows = false;
        this.DgvMain.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
        this.DgvMain.BackgroundColor = System.Drawing.SystemColors.Control;
        Guna2DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        Guna2DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        Guna2DataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 12F);
        Guna2DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        Guna2DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        Guna2DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        Guna2DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.DgvMain.ColumnHeadersDefaultCellStyle = Guna2DataGridViewCellStyle1;
        this.DgvMain.ColumnHeadersHeight = 38;
        this.DgvMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.DgvMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.DgvMain.Location = new System.Drawing.Point(0, 16);
        this.DgvMain.Margin = new System.Windows.Forms.Padding(0);
        this.DgvMain.Name = "DgvMain";
        this.DgvMain.ReadOnly = true;
        this.DgvMain.RowHeadersVisible = false;
        this.DgvMain.RowTemplate.Height = 26;
        this.DgvMain.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.DgvMain.Size = new System.Drawing.Size(960, 266);
        this.DgvMain.TabIndex = 17;
        // 
        // label4
        // 
        this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.label4.AutoSize = true;
        this.label4.BackColor = System.Drawing.SystemColors.ControlLight;
        this.label4.Location = new System.Drawing.Point(3, 0);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(954, 16);
        this.label4.TabIndex = 18;
        this.label4.Text = "设备产量";
        this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // tlpMain2
        // 
        this.tlpMain2.ColumnCount = 1;
        this.tlpMain2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpMain2.Controls.Add(this.DgvMain2, 0, 1);
        this.tlpMain2.Controls.Add(this.label5, 0, 0);
        this.tlpMain2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tlpMain2.Location = new System.Drawing.Point(0, 0);
        this.tlpMain2.Margin = new System.Windows.Forms.Padding(4);
        this.tlpMain2.Name = "tlpMain2";
        this.tlpMain2.RowCount = 2;
        this.tlpMain2.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tlpMain2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tlpMain2.Size = new System.Drawing.Size(960, 285);
        this.tlpMain2.TabIndex = 0;
        // 
        // DgvMain2
        // 
        this.DgvMain2.AllowUserToAddRows = false;
        this.DgvMain2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
        this.DgvMain2.BackgroundColor = System.Drawing.SystemColors.Control;
        Guna2DataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        Guna2DataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
        Guna2DataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 12F);
        Guna2DataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
        Guna2DataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        Guna2DataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        Guna2DataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.DgvMain2.ColumnHeadersDefaultCellStyle = Guna2DataGridViewCellStyle2;
        this.DgvMain2.ColumnHeadersHeight = 38;
        this.DgvMain2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.DgvMain2.Dock = System.Windows.Forms.DockStyle.Fill;
        this.DgvMain2.Location = new System.Drawing.Point(0, 16);
        this.DgvMain2.Margin = new System.Windows.Forms.Padding(0);
        this.DgvMain2.Name = "DgvMain2";
        this.DgvMain2.ReadOnly = true;
        this.DgvMain2.RowHeadersVisible = false;
        this.DgvMain2.RowTemplate.Height = 26;
        this.DgvMain2.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.DgvMain2.Size = new System.Drawing.Size(960, 269);
        this.DgvMain2.TabIndex = 18;
        // 
        // label5
        // 
        this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.label5.AutoSize = true;
        this.label5.BackColor = System.Drawing.SystemColors.ControlLight;
        this.label5.Location = new System.Drawing.Point(3, 0);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(954, 16);
        this.label5.TabIndex = 19;
        this.label5.Text = "设备良率";
        this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
        this.label3.Font = new System.Drawing.Font("宋体", 12F);
        this.label3.Location = new System.Drawing.Point(269, 4);
        this.label3.Margin = new System.Windows.Forms.Padding(4);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(112, 26);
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
        this.BtnSearch.Size = new System.Drawing.Size(132, 30);
        this.BtnSearch.TabIndex = 6;
        this.BtnSearch.Text = "本地生产统计";
        this.BtnSearch.UseVisualStyleBackColor = true;
        this.BtnSearch.Click += new System.EventHandler(this.BtnSearch_Click);
        // 
        // CbbStutas
        // 
        this.CbbStutas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.CbbStutas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.CbbStutas.Font = new System.Drawing.Font("宋体", 12F);
        this.CbbStutas.FormattingEnabled = true;
        this.CbbStutas.Location = new System.Drawing.Point(389, 5);
        this.CbbStutas.Margin = new System.Windows.Forms.Padding(4);
        this.CbbStutas.Name = "CbbStutas";
        this.CbbStutas.Size = new System.Drawing.Size(112, 24);
        this.CbbStutas.TabIndex = 0;
        // 
        // dtpEndTime
        // 
        this.dtpEndTime.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.dtpEndTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
        this.dtpEndTime.Font = new System.Drawing.Font("宋体", 12F);
        this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dtpEndTime.Location = new System.Drawing.Point(69, 38);
        this.dtpEndTime.Margin = new System.Windows.Forms.Padding(4);
        this.dtpEndTime.Name = "dtpEndTime";
        this.dtpEndTime.Size = new System.Drawing.Size(192, 26);
        this.dtpEndTime.TabIndex = 4;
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
        this.tlpHeader.Dock = System.Windows.Forms.DockStyle.Top;
        this.tlpHeader.Location = new System.Drawing.Point(0, 0);
        this.tlpHeader.Margin = new System.Windows.Forms.Padding(4);
        this.tlpHeader.Name = "tlpHeader";
        this.tlpHeader.RowCount = 2;
        this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tlpHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.tlpHeader.Size = new System.Drawing.Size(960, 69);
        this.tlpHeader.TabIndex = 18;
        // 
        // UcUPHReport
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.pbAlarmReport);
        this.Controls.Add(this.splitContainer1);
        this.Controls.Add(this.tlpHeader);
        this.Name = "UcUPHReport";
        this.Size = new System.Drawing.Size(960, 640);
        this.Load += new System.EventHandler(this.UcUPHReport_Load);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.tlpMain.ResumeLayout(false);
        this.tlpMain.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.DgvMain)).EndInit();
        this.tlpMain2.ResumeLayout(false);
        this.tlpMain2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.DgvMain2)).EndInit();
        this.tlpHeader.ResumeLayout(false);
        this.tlpHeader.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion
}
