/*
 * Shows one page of process records in a grid, filtered by a time range and optional process and
 * unit ID substrings, and opens chart and report windows. On load the range is set to today and
 * the first page is fetched. The search button checks the range, resets to page 1 and reloads. The
 * footer pager calls LoadDataListAsync when the page changes. LoadDataListAsync moves the work to
 * the thread pool, where LoadDataAsync reads the filters on the UI thread, queries the manager,
 * writes the total count into the page model it shares with the pager, and posts the rows back to
 * the UI thread.
 */
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Managers.ProcessDatas;
using Garretor.Dispenser.UI.Forms.ProcessDatas;
using Garretor.Dispenser.UI.UserControls.ProcessReports;
using Garretor.Extensions.Windows.Forms;
using Garretor.Internationalization;
using Garretor.Logging;
using Garretor.Windows;
using Garretor.Windows.Themes;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Garretor.Dispenser.UI.UserControls.Pages;

namespace Garretor.Dispenser.UI.UserControls.ProcessDatas
{
    public partial class UcProcessData : ThemeUserControl
    {
        private ILogger _logger;
        private readonly IProcessDataManager _processDataManager;
        /// <summary>
        /// The grid's DataSource. It is only changed inside BeginInvoke on the UI thread, because a
        /// bound BindingList raises grid updates on the thread that changes it.
        /// </summary>
        private BindingList<ProcessDataModel> _dataList;
        /// <summary>
        /// Kept so that a later chart click can reload the open window instead of opening a second
        /// one.
        /// </summary>
        private FrmProcessDataChart frmProcessDataChart;
        /// <summary>
        /// Each report click closes and replaces this window.
        /// </summary>
        private FrmReportBase<UcProcessReport> frmProcessReport;

        /// <summary>
        /// Shared with the pager. LoadDataAsync reads PageIndex, PageSize and PreviousCount from it
        /// and writes DataTotalCount back.
        /// </summary>
        private readonly Entities.Pages.PageModel _pageModel;
        private readonly UcPage _ucPage;

        public UcProcessData()
        {
            try
            {
                this._logger = LoggerFactory.Instance.CreateLogger<UcProcessData>();

                this._processDataManager = GlobalManager.Instance.GetManager<IProcessDataManager>("ProcessDataManager");

                this._dataList = new BindingList<ProcessDataModel>();
                // Sets the culture for the UI thread only. This fixes how the "G" format of the
                // grid's time columns renders dates on that thread.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                InitializeComponent();
                tlpHeader.SetDoubleBuffered(true);
                {
                    // The report button is wired in the designer, so only these three handlers are
                    // attached here.
                    this.Load += UcProcessData_Load;
                    this.BtnSearch.Click += BtnSearch_Click;
                    this.BtnChart.Click += BtnChart_Click;
                }

                {
                    // The pager receives the reload method as a callback, so a page change fetches
                    // data the same way a search does. It must exist before any load, because
                    // LoadDataAsync reads _pageModel and calls _ucPage.
                    _ucPage = new UcPage(LoadDataListAsync)
                    {
                        Dock = DockStyle.Fill
                    };
                    _pageModel = _ucPage.PageModel;
                    this.panelFooter.Controls.Add(_ucPage);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                // If construction fails here, _pageModel and _ucPage may stay null, and every
                // later load fails inside its own catch.
                this._logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        #region 窗体加载事件
        private async void UcProcessData_Load(object sender, EventArgs e)
        {
            try
            {
                // This check skips the data access and event wiring in the designer.
                if (!this.DesignMode)
                {
                    this.DgvMain.AllowUserToAddRows = false;
                    // With auto-generation off, only the designer columns appear, each bound
                    // through its DataPropertyName.
                    this.DgvMain.AutoGenerateColumns = false;
                    this.DgvMain.DataSource = this._dataList;

                    // The default range runs from midnight today to midnight tomorrow, exactly one
                    // day, so a first search raises no wide-range prompt.
                    DateTime now = DateTime.Now.Date;
                    this.dtpStartTime.Value = now;
                    this.dtpEndTime.Value = now.AddDays(1);

                    await this.LoadDataListAsync();

                    // The handler is subscribed after the first load, and SetView then applies the
                    // current language once.
                    GlobalInternationalizationManager.Language.OnLanguageChanged += Language_OnLanguageChanged;
                    this.SetView();
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                this._logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        #endregion

        #region 国际化
        private void SetView()
        {
            // Invoke keeps the label updates on the UI thread, because the language-changed event
            // may be raised from another thread.
            this.Invoke(() =>
            {
                this.label2.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(label2));
                this.label1.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(label1));
                this.label3.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(label3));
                this.label6.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(label6));
                this.BtnSearch.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(BtnSearch));
                this.BtnChart.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(BtnChart));
                this.BtnReport.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(BtnReport));
                this.ColRowNum.HeaderText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(ColRowNum));
                this.ColProcessId.HeaderText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(ColProcessId));
                this.ColUnitId.HeaderText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(ColUnitId));
                this.ColProcessStartTime.HeaderText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(ColProcessStartTime));
                this.ColProcessEndTime.HeaderText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(ColProcessEndTime));
                this.ColProcessingTime.HeaderText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(ColProcessingTime));
                this.ColProcessResult.HeaderText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), nameof(ColProcessResult));
            });
        }
        private void Language_OnLanguageChanged(object sender, string e)
        {
            this.SetView();
        }
        #endregion

        #region 数据逻辑
        public async Task LoadDataListAsync()
        {
            try
            {
                this.SetCursor(Cursors.WaitCursor);
                // The query runs on the thread pool so the UI stays responsive. LoadDataAsync
                // catches its own errors, so this catch sees little.
                await Task.Run(async () =>
                {
                    await LoadDataAsync();
                }).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                this._logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            finally
            {
                // The finally block restores the cursor whether the load succeeded or failed.
                this.SetCursor(Cursors.Default);
            }
        }

        /// <summary>
        /// Builds the filter from the pickers and text boxes, fetches one page and its total count,
        /// then hands the rows to the UI thread. Any error is logged and shown, and the grid keeps
        /// its previous rows.
        /// </summary>
        public async Task LoadDataAsync()
        {
            try
            {
                DateTime startTime = default, endTime = default;
                string processIdText = null, unitIdText = null;
                // This runs from Task.Run, so the pickers and text boxes are read on the UI thread.
                this.Invoke(() =>
                {
                    startTime = this.dtpStartTime.Value;
                    endTime = this.dtpEndTime.Value;
                    processIdText = this.txtProcessId.Text;
                    unitIdText = this.txtUnitId.Text;
                });

                //获取条件
                Expression<Func<ProcessDataEntity, bool>> predicate = w => w.ProcessStartTime >= startTime && (w.ProcessEndTime <= endTime || w.ProcessEndTime == null);
                // Blank or whitespace-only text adds no filter. Otherwise the trimmed text must
                // occur anywhere in the field.
                if (!string.IsNullOrWhiteSpace(processIdText))
                {
                    string processId = processIdText.Trim();
                    predicate = predicate.And(w => w.ProcessId.Contains(processId));
                }
                if (!string.IsNullOrWhiteSpace(unitIdText))
                {
                    string unitId = unitIdText.Trim();
                    predicate = predicate.And(w => w.UnitId.Contains(unitId));
                }

                //获取查询的列表
                var (dataList, dataTotalCount) = await this._processDataManager.GetListAndCountAsync(
                    predicate,
                    o => o.OrderByDescending(r => r.Id),
                    this._pageModel.PageIndex, this._pageModel.PageSize);
                // The pager uses this total to decide which of its buttons are enabled.
                this._pageModel.DataTotalCount = dataTotalCount;

                // Row numbers continue across pages. For example, if PreviousCount is 20, the
                // first row on this page gets 21.
                var tmpList = dataList.Select((m, i) => new ProcessDataModel
                {
                    RowNum = this._pageModel.PreviousCount + i + 1,
                    ProcessId = m.ProcessId,
                    UnitId = m.UnitId,
                    ProcessStartTime = m.ProcessStartTime,
                    ProcessEndTime = m.ProcessEndTime,
                    ProcessingTime = (m.ProcessEndTime - m.ProcessStartTime)?.ToString(@"hh\:mm\:ss\:fff"),
                    ProcessResult = m.ProcessResult
                }).ToList();
                // BeginInvoke queues the update and does not wait for it, so SetButtonEnable below
                // may run before the grid shows the new rows.
                this.BeginInvoke(() =>
                {
                    this._dataList.Clear();
                    this._dataList.InsertRange(0, tmpList);
                    this.DgvMain.Refresh();
                });

                await this._ucPage.SetButtonEnable();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                this._logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
                // On failure the grid keeps its rows, and the error is shown on the UI thread.
                this.BeginInvoke(() => new ThemeMessageBox().Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error));
            }
        }

        #endregion

        #region 按钮事件

        /// <summary>
        /// 查询
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime startTime = this.dtpStartTime.Value;
                DateTime endTime = this.dtpEndTime.Value;

                // A reversed range is rejected outright. A range wider than one day is searched
                // only if the user answers Yes.
                if (startTime > endTime)
                {
                    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), "MessageWarning1", "Message")
                        , GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), "MessageWarning1", "Title")
                        , MessageBoxButtons.OK
                        , MessageBoxIcon.Error);
                    return;
                }
                else if ((endTime - startTime).TotalDays > 1)
                {
                    if (this.ShowMsg(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), "MessageWarning2", "Message")
                        , GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcProcessData), "MessageWarning2", "Title")
                        , MessageBoxButtons.YesNo
                        , MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // The button stays disabled until the load finishes, which blocks overlapping
                // searches.
                this.BtnSearch.Enabled = false;
                // A new filter always starts from the first page. Otherwise a stale PageIndex
                // could point past the new result set.
                this._pageModel.PageIndex = 1;
                // Task.Run unwraps the async load, so the continuation runs after the load
                // completes, including after a failure, and then re-enables the button.
                Task.Run(() => this.LoadDataListAsync()).ContinueWith((task) =>
                {
                    this.BtnSearch.BeginInvoke(() => this.BtnSearch.Enabled = true);
                });
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                this._logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void BtnChart_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime startTime = this.dtpStartTime.Value;
                DateTime endTime = this.dtpEndTime.Value;

                // The check reads a static flag on the chart form class, not this control's field.
                if (FrmProcessDataChart.IsVisible)
                {
                    // The existing chart window is reloaded with the current range.
                    this.frmProcessDataChart.FrmProcessDataChart_ReLoad(new Tuple<DateTime, DateTime>(startTime
                        , endTime));
                }
                else
                {
                    this.frmProcessDataChart = new FrmProcessDataChart(new Tuple<DateTime, DateTime>(startTime
                        , endTime));
                    // The new chart window is owned by the parent form, so it stays above that
                    // form.
                    this.frmProcessDataChart.Show(this.ParentForm);
                }

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                this._logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);

            }
        }

        private void BtnReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Any earlier report window is closed and disposed first, so each click shows a
                // new, freshly built window.
                if (this.frmProcessReport != null)
                {
                    this.frmProcessReport.Close();
                    this.frmProcessReport.Dispose();
                    this.frmProcessReport = new FrmReportBase<UcProcessReport>();
                }
                if (this.frmProcessReport == null)
                {
                    this.frmProcessReport = new FrmReportBase<UcProcessReport>();
                }
                if (this.frmProcessReport.IsDisposed)
                {
                    this.frmProcessReport = new FrmReportBase<UcProcessReport>();
                }
                // The report window is shown without an owner and is not modal.
                this.frmProcessReport.Show();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                this._logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);

            }
        }

        #endregion
    }
}
