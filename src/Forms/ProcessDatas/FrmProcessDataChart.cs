/*
 * Loads process records for a time range on a background worker and draws them as two charts:
 * per-unit OK/NG stacked columns and an OK/NG stacked area over half-hour buckets. Load or ReLoad
 * sets the static IsComplete guard and starts bwProcess. LoadDataList queries and counts on the
 * worker, then marshals both chart builds to the UI thread, and RunWorkerCompleted shows the
 * charts and clears the guard. Clicking a column records a selection in lastSeriesTuple, and Enter
 * or Space redraws the area chart for that unit and result, reusing eachTimeProcessKeyPairs
 * without a new query.
 */
using Garretor.Dispenser.Core;
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Enums;
using Garretor.Extensions.Windows.Forms;
using Garretor.Internationalization;
using Garretor.Windows;
using Garretor.Windows.Themes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using TextBox = System.Windows.Forms.TextBox;

namespace Garretor.Dispenser.UI.Forms.ProcessDatas
{
    public partial class FrmProcessDataChart : ThemeForm
    {
        /// <summary>
        /// Set true in the constructor and false when the form closes.
        /// </summary>
        public static bool IsVisible { get; private set; } = false;
        /// <summary>
        /// Static guard so only one load runs at a time across all instances. It is cleared when a
        /// load starts and set again on completion, or on closing when no load runs.
        /// </summary>
        public static bool IsComplete { get; private set; } = true;

        /// <summary>
        /// Query range: Item1 is the start and Item2 the end; it also sets the first and last time
        /// buckets.
        /// </summary>
        private Tuple<DateTime, DateTime> _predicateTuple;
        /// <summary>
        /// Maps each half-hour bucket key (yyyyMMddHHmm) to unit id and then to {OK count, NG
        /// count}. It is kept in a field so key presses can redraw the area chart without a new
        /// query.
        /// </summary>
        internal Dictionary<string, Dictionary<string, int[]>> eachTimeProcessKeyPairs;
        /// <summary>
        /// Click selection: the clicked series, the partner series when both stacks are highlighted
        /// (otherwise null), the point index, and the click state (1 = single, 2 = both).
        /// </summary>
        internal (Series, Series, int, int) lastSeriesTuple;

        /// <summary>
        /// Only stores the range and sets the title; loading starts in the Load handler.
        /// </summary>
        public FrmProcessDataChart(Tuple<DateTime, DateTime> predicateTuple)
        {
            InitializeComponent();
            _predicateTuple = predicateTuple;

            IsVisible = true;

            Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "FrmProcessDataChartTitle");

        }

        private void FrmProcessDataChart_Load(object sender, EventArgs e)
        {
            if(IsComplete)
            {
                // Ranges longer than one day plus one second are rejected; for a start at 08:00,
                // an end up to 08:00:01 on the next day is accepted.
                if (_predicateTuple.Item1.AddDays(1).AddSeconds(1) < _predicateTuple.Item2)
                {
                    // Closing here runs FormClosing while no worker is busy, so IsComplete stays
                    // true.
                    Close();
                    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo1", "Message")
                                        , GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo1", "Title")
                                        , MessageBoxButtons.OK
                                        , MessageBoxIcon.Error);
                }
                else
                {
                    // Cleared before starting so a Load on another instance sees the running load
                    // and refuses.
                    IsComplete = false;
                    bwProcess.RunWorkerAsync();
                }
            }
            else
            {
                // Another load is running; this form stays open with empty charts.
                new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo2", "Message")
                                , GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo2", "Title")
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reruns the query on an open form with a new range, under the same single-load guard.
        /// </summary>
        public void FrmProcessDataChart_ReLoad(Tuple<DateTime, DateTime> predicateTuple)
        {
            _predicateTuple = predicateTuple;
            if (IsComplete)
            {
                IsComplete = false;
                bwProcess.RunWorkerAsync();
            }
            else
            {
                new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo2", "Message")
                                , GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo2", "Title")
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Warning);
            }
        }

        private void bwProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on the worker thread, so the controls are changed through BeginInvoke.
            this.BeginInvoke(() => 
            {
                pbProcess.Visible = true;
                chartProcess.Visible = false;
                chartProcessFlow.Visible = false;
            });

            LoadDataList(sender as BackgroundWorker);
        }


        /// <summary>
        /// Raised on the UI thread by BackgroundWorker, so the bar can be set directly.
        /// </summary>
        private void bwProcess_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbProcess.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs after normal end, early return, cancellation or a caught exception, so the guard is
        /// always released here.
        /// </summary>
        private void bwProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pbProcess.Visible = false;
            chartProcess.Visible = true;
            chartProcessFlow.Visible = true;
            IsComplete = true;
        }

        private void LoadDataList(BackgroundWorker backWorker)
        {
            try
            {
                if (_predicateTuple == null)
                {
                    new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo3", "Message")
                                    , GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "messageInfo3", "Title")
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Error);
                    return;
                }

                // Keeps records that started at or after the range start and ended at or before
                // the range end.
                System.Linq.Expressions.Expression<Func<ProcessDataEntity, bool>> whereLambda = w => w.ProcessStartTime >= _predicateTuple.Item1 && w.ProcessEndTime <= _predicateTuple.Item2;

                // The filter is turned into SQL text, then rerun so that only the four listed
                // columns are read.
                string cmd = GlobalManager.Instance.FreeSql.Select<ProcessDataEntity>().Where(whereLambda).ToSql();

                List<ProcessDataEntity> processDatas = GlobalManager.Instance.FreeSql.Select<ProcessDataEntity>()
                    .WithSql(cmd).ToList<ProcessDataEntity>("UnitId,ProcessResult,ProcessStartTime,ProcessEndTime");
                // The sort by UnitId sets the order in which units are first added to
                // processKeyPairs, and so the column order.
                processDatas.Sort((a, b) => a.UnitId.CompareTo(b.UnitId));
                // Progress goes 10, then one integer step of 80 / count per record, then 90 and
                // 100; with 3 records the step is 26 and the loop ends at 88, and with more than
                // 80 records the step is 0.
                int progress = 10;
                backWorker.ReportProgress(progress);
                //计算进度
                int progressStep = processDatas.Count > 0 ? 80 / processDatas.Count : 0;
                Dictionary<string, int[]> processKeyPairs = new Dictionary<string, int[]>();
                // First bucket is the range start truncated to the hour, e.g. a start at 08:20
                // gives the 08:00 key.
                DateTime setTime = new DateTime(_predicateTuple.Item1.Year
                                      , _predicateTuple.Item1.Month
                                      , _predicateTuple.Item1.Day
                                      , _predicateTuple.Item1.Hour
                                      , 0, 0);
                // Buckets stop at the current time when the range end is still in the future.
                DateTime chartTime = DateTime.Now < _predicateTuple.Item2 ? DateTime.Now : _predicateTuple.Item2;
                eachTimeProcessKeyPairs = new Dictionary<string, Dictionary<string, int[]>>() { { setTime.ToString("yyyyMMddHHmm"), new Dictionary<string, int[]>() } };
                // Adds half-hour keys until one reaches chartTime; for 08:20 to 10:00 this gives
                // 08:00, 08:30, 09:00, 09:30 and 10:00.
                while (setTime < chartTime)
                {
                    setTime = setTime.AddMinutes(30);
                    eachTimeProcessKeyPairs.Add(setTime.ToString("yyyyMMddHHmm"), new Dictionary<string, int[]>());
                }
                processDatas.ForEach(data =>
                {
                    // Each record adds 1 to OK or NG; any other result adds 0 to both but still
                    // creates the unit entry.
                    int OKCount = 0;
                    int NGCount = 0;
                    switch (data.ProcessResult)
                    {
                        case ProcessResultType.OK:
                            OKCount++;
                            break;
                        case ProcessResultType.NG:
                            NGCount++;
                            break;
                    }
                    // Totals per unit over the whole range, used by the column chart.
                    if (processKeyPairs.ContainsKey(data.UnitId))
                    {
                        processKeyPairs[data.UnitId][0] += OKCount;
                        processKeyPairs[data.UnitId][1] += NGCount;
                    }
                    else
                    {
                        processKeyPairs.Add(data.UnitId, new int[] { OKCount, NGCount });
                    }

                    // Records are assigned to the half-hour mark ending their slot: minute 0–30
                    // goes to hh:30, minute 31–59 to the next hh:00. An end at 10:15 gives 10:30,
                    // 10:30 gives 10:30, and 10:45 gives 11:00.
                    int roundMinutes = ((data.ProcessEndTime?.Minute > 30) || (!data.ProcessEndTime.HasValue)) ? 0 : 30;
                    string time = "";
                    // With no end time, time stays empty and matches no bucket, so the record
                    // counts only in the per-unit totals.
                    if (data.ProcessEndTime.HasValue)
                    {
                        DateTime endTime = data.ProcessEndTime.Value;
                        time = new DateTime(endTime.Year
                                    , endTime.Month
                                    , endTime.Day
                                    , endTime.Hour
                                    , 0, 0)
                            .AddMinutes(roundMinutes > 0 ? 30 : 60)
                            .ToString("yyyyMMddHHmm");
                    }

                    // Records whose bucket lies outside the generated keys are left out of the
                    // area chart.
                    if (eachTimeProcessKeyPairs.ContainsKey(time))
                    {
                        if (eachTimeProcessKeyPairs[time].ContainsKey(data.UnitId))
                        {
                            eachTimeProcessKeyPairs[time][data.UnitId][0] += OKCount;
                            eachTimeProcessKeyPairs[time][data.UnitId][1] += NGCount;
                        }
                        else
                        {
                            eachTimeProcessKeyPairs[time].Add(data.UnitId, new int[] { OKCount, NGCount });
                        }
                    }
                    // Reported per record even when the step is 0.
                    backWorker.ReportProgress(progress += progressStep);
                });
                // Closing the form cancels the load, and its charts are not drawn.
                if (backWorker.CancellationPending)
                {
                    return;
                }

                //生成图片
                backWorker.ReportProgress(90);
                // Chart controls are built on the UI thread; the worker does not wait for the
                // drawing.
                this.BeginInvoke(() =>
                {
                    SetColumnChart(processKeyPairs);
                    SetAreaChart(eachTimeProcessKeyPairs);
                });

                backWorker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                // Any failure in the load is shown to the user. RunWorkerCompleted still runs
                // and resets the state.
                System.Diagnostics.Debug.WriteLine(ex.Message);
                // The message box is shown on the UI thread because this catch runs on the worker.
                this.BeginInvoke(() => new ThemeMessageBox().Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error));
            }

        }

        /// <summary>
        /// Rebuilds the column chart from scratch on each load: one OK and one NG stacked column
        /// per unit, with totals in the title and legend.
        /// </summary>
        private void SetColumnChart(Dictionary<string, int[]> processKeyPairs)
        {
            chartProcess.ChartAreas.Clear();
            chartProcess.Series.Clear();
            chartProcess.Legends.Clear();
            chartProcess.Titles.Clear();
            chartProcess.SetDoubleBuffered(true);

            chartProcess.ChartAreas.Add(new ChartArea()
            {
                Area3DStyle = new ChartArea3DStyle
                {
                    Enable3D = true
                },
                AxisX = new Axis
                {
                    Title = "ProcessUnit"
                }
            });

            // Both series are StackedColumn, so each unit's NG column sits on top of its OK
            // column; the click handler relies on equal point indexes in the two series.
            chartProcess.Series.Add(new Series("OKColumnSeries")
            {
                ChartType = SeriesChartType.StackedColumn,
                IsValueShownAsLabel = true,
                IsXValueIndexed = true,
                Color = Color.MediumSeaGreen,
                CustomProperties = "DrawingStyle = Cylinder,LabelStyle = Outside",
                BorderWidth = 2
            });
            chartProcess.Series.Add(new Series("NGColumnSeries")
            {
                ChartType = SeriesChartType.StackedColumn,
                IsValueShownAsLabel = true,
                IsXValueIndexed = true,
                Color = Color.Tomato,
                CustomProperties = "DrawingStyle = Cylinder,ColumnLabelStyle = Outside",
                BorderWidth = 2
            });

            chartProcess.Legends.Add(new Legend("ColumnLegends")
            {
                HeaderSeparator = LegendSeparatorStyle.ThickLine
            });

            chartProcess.Titles.Add(new Title("ColumnTitles")
            {
                Font = new System.Drawing.Font("微软雅黑", 12, System.Drawing.FontStyle.Bold)
            });

            // Grand totals gathered while adding points, e.g. units with {5,1} and {3,0} give
            // total 9, OK 8, NG 1.
            int totalNum = 0;
            int OKNum = 0;
            int NGNum = 0;
            processKeyPairs.ForEach(data =>
            {
                chartProcess.Series["OKColumnSeries"].Points.AddXY(data.Key, data.Value[0]);
                chartProcess.Series["NGColumnSeries"].Points.AddXY(data.Key, data.Value[1]);
                //汇总
                totalNum += data.Value[0] + data.Value[1];
                OKNum += data.Value[0];
                NGNum += data.Value[1];
                // Zero-height segments get no label, so no "0" is drawn.
                if (!(data.Value[0] > 0))
                {
                    chartProcess.Series["OKColumnSeries"].Points.Last().IsValueShownAsLabel = false;
                }
                if(!(data.Value[1] > 0))
                {
                    chartProcess.Series["NGColumnSeries"].Points.Last().IsValueShownAsLabel = false;
                }
            });

            // The localized format receives the grand total as its only argument.
            chartProcess.Titles[0].Text = string.Format(
                GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "chartProcessTitle")
                , totalNum);
            chartProcess.Series["OKColumnSeries"].LegendText = $"【OK】{OKNum} pcs";
            chartProcess.Series["NGColumnSeries"].LegendText = $"【NG】{NGNum} pcs";

            // Without a theme the chart keeps its default colors.
            if (Theme.CurrentTheme != null)
            {
                chartProcess.Titles[0].ForeColor = Theme.CurrentTheme.FormForeColor;
                chartProcess.Legends[0].ForeColor = Theme.CurrentTheme.FormForeColor;
                chartProcess.Legends[0].BackColor = Theme.CurrentTheme.FormBackColor;
                chartProcess.ChartAreas[0].AxisX.TitleForeColor = Theme.CurrentTheme.FormForeColor;
                chartProcess.ChartAreas[0].AxisX.LabelStyle.ForeColor = Theme.CurrentTheme.FormForeColor;
                chartProcess.ChartAreas[0].AxisY.LabelStyle.ForeColor = Theme.CurrentTheme.FormForeColor;
            }
        }

        /// <summary>
        /// Builds the area chart from the bucket map. An empty legend sums all units per bucket; a
        /// unit id shows only that unit. chartType then removes the OK or NG series, and OkNg keeps
        /// both.
        /// </summary>
        private void SetAreaChart(Dictionary<string, Dictionary<string, int[]>> eachTimeProcessKeyPairs, string legend = "", ProcessChartType chartType = ProcessChartType.OkNg)
        {
            // 30 pixels per bucket with a 610-pixel minimum; panelChart scrolls the wider chart,
            // e.g. 48 buckets give 1440 pixels.
            chartProcessFlow.Width = eachTimeProcessKeyPairs.Count * 30;
            if (chartProcessFlow.Width < 610)
                chartProcessFlow.Width = 610;
            chartProcessFlow.ChartAreas.Clear();
            chartProcessFlow.Series.Clear();
            chartProcessFlow.Legends.Clear();
            chartProcessFlow.Titles.Clear();
            chartProcessFlow.SetDoubleBuffered(true);

            chartProcessFlow.ChartAreas.Add(new ChartArea()
            {
                Area3DStyle = new ChartArea3DStyle
                {
                    Enable3D = true
                },
                AxisX = new Axis
                {
                    Interval = 2,
                    TitleAlignment = StringAlignment.Near
                },
                Position = new ElementPosition()
                {
                    Auto = false,
                    X = 0,
                    Y = 0,
                    Width = 100,
                    Height = 100
                }
            });
            // Labels are tilted so the closely spaced time labels fit; with Interval 2 every
            // second bucket is labelled.
            chartProcessFlow.ChartAreas[0].AxisX.LabelStyle.Angle = 60;

            chartProcessFlow.Series.Add(new Series("AreaSeries1")
            {
                ChartType = SeriesChartType.StackedArea,
                IsValueShownAsLabel = true,
                IsXValueIndexed = true,
                Color = Color.MediumSeaGreen,
                CustomProperties = "DrawingStyle = Cylinder,ColumnLabelStyle = Outside",
                LegendText = "OK"
            });

            chartProcessFlow.Series.Add(new Series("AreaSeries2")
            {
                ChartType = SeriesChartType.StackedArea,
                IsValueShownAsLabel = true,
                IsXValueIndexed = true,
                Color = Color.Tomato,
                CustomProperties = "DrawingStyle = Cylinder,ColumnLabelStyle = Outside",
                LegendText = "NG"
            });

            // Empty when all units are shown; otherwise the unit id is put into the localized
            // legend format.
            string legendText = string.IsNullOrWhiteSpace(legend)
                                ? string.Empty
                                : string.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "unitLegend"), legend);
            // The title uses the first and last bucket keys, which exist because the map always
            // holds at least the start bucket.
            txtChartProcessFlowTitle.Text = string.Format(
                GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "FrmProcessDataChart", "txtChartProcessFlowTitle")
                , legendText
                , eachTimeProcessKeyPairs.First().Key
                , eachTimeProcessKeyPairs.Last().Key);
            // Centered across the 610-pixel visible width, after Text has been set and AutoSize
            // has resized the label.
            txtChartProcessFlowTitle.Location = new Point((610 - txtChartProcessFlowTitle.Width) / 2, txtChartProcessFlowTitle.Location.Y);

            eachTimeProcessKeyPairs.ForEach(keyPair =>
            {
                List<KeyValuePair<string, int[]>> dataList = new List<KeyValuePair<string, int[]>>();
                // A unit absent from a bucket leaves dataList empty, so that bucket plots zeros.
                if (keyPair.Value.ContainsKey(legend))
                {
                    dataList.Add(new KeyValuePair<string, int[]>(legend, keyPair.Value[legend]));
                }
                else if (string.IsNullOrEmpty(legend))
                {
                    dataList.AddRange(keyPair.Value.ToList());
                }

                int OKNum = 0;
                int NGNum = 0;
                // Drops the four-digit year, so the axis shows MMddHHmm.
                string time = keyPair.Key.Substring(4, keyPair.Key.Length - 4);
                dataList.ForEach(target =>
                {
                    OKNum += target.Value[0];
                    NGNum += target.Value[1];
                });
                chartProcessFlow.Series["AreaSeries1"].Points.AddXY(time, OKNum);
                chartProcessFlow.Series["AreaSeries2"].Points.AddXY(time, NGNum);
                // Zero labels are made transparent rather than removed, so each bucket keeps a
                // point in both series.
                if (!(OKNum > 0))
                    chartProcessFlow.Series["AreaSeries1"].Points.Last().LabelForeColor = Color.Transparent;
                if (!(NGNum > 0))
                    chartProcessFlow.Series["AreaSeries2"].Points.Last().LabelForeColor = Color.Transparent;

            });

            // Series are removed only after all points are added, so both are filled the same way
            // each time.
            switch (chartType)
            {
                case ProcessChartType.Ok:
                    chartProcessFlow.Series.Remove(chartProcessFlow.Series["AreaSeries2"]);
                    break;
                case ProcessChartType.Ng:
                    chartProcessFlow.Series.Remove(chartProcessFlow.Series["AreaSeries1"]);
                    break;
            }

            // Without a theme the axis colors stay at their defaults.
            if (Theme.CurrentTheme != null)
            {
                chartProcessFlow.ChartAreas[0].AxisX.TitleForeColor = Theme.CurrentTheme.FormForeColor;
                chartProcessFlow.ChartAreas[0].AxisX.LabelStyle.ForeColor = Theme.CurrentTheme.FormForeColor;
                chartProcessFlow.ChartAreas[0].AxisY.LabelStyle.ForeColor = Theme.CurrentTheme.FormForeColor;
            }
        }

        private void FrmProcessDataChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only requests cancellation; the worker checks it once, after all records are
            // counted.
            bwProcess.CancelAsync();
            IsVisible = false;
            // A running load sets it when it has ended.
            IsComplete = !bwProcess.IsBusy;
        }

        /// <summary>
        /// Each click on the same point toggles between highlighting that stack segment alone
        /// (state 1) and both segments of the unit (state 2); clicking another point starts again
        /// at state 1, and clicking off the points clears the selection.
        /// </summary>
        private void chartProcess_Click(object sender, EventArgs e)
        {
            MouseEventArgs me = e as MouseEventArgs;
            // Assumes the Click event arrives as MouseEventArgs to get the position.
            HitTestResult hit = (sender as Chart).HitTest(me.X, me.Y);
            if (!(hit.Series is null) && hit.PointIndex >= 0)
            {
                // Starts from the previous state so a repeat click can toggle it.
                int changeClickIndex = this.lastSeriesTuple.Item4;
                if (!(this.lastSeriesTuple.Item1 is null))
                {
                    if ((this.lastSeriesTuple.Item1.Name.Equals(hit.Series.Name) &&
                        this.lastSeriesTuple.Item3.Equals(hit.PointIndex)))
                    {
                        // A second click on the same point goes from 1 to 2, and a third goes back
                        // to 1.
                        changeClickIndex = changeClickIndex < 2 ? 2 : 1;
                    }
                    else
                    {
                        changeClickIndex = 1;
                    }
                    // Clears the previous highlight before the new one is drawn.
                    if (!(this.lastSeriesTuple.Item1 is null))
                        this.lastSeriesTuple.Item1.Points[this.lastSeriesTuple.Item3].BorderColor = Color.Transparent;
                    if (!(this.lastSeriesTuple.Item2 is null))
                        this.lastSeriesTuple.Item2.Points[this.lastSeriesTuple.Item3].BorderColor = Color.Transparent;
                }
                else
                {
                    changeClickIndex = 1;
                }

                Series currSeries = hit.Series;


                if (changeClickIndex <= 1)
                {
                    currSeries.Points[hit.PointIndex].BorderColor = Color.Yellow;
                    this.lastSeriesTuple = (hit.Series, null, hit.PointIndex, changeClickIndex);
                }
                else
                {
                    currSeries.Points[hit.PointIndex].BorderColor = Color.Yellow;

                    // The partner is the other stack at the same index; a clicked OK series picks
                    // NG, anything else picks OK.
                    Series relativeSeries = chartProcess.Series["OKColumnSeries"];
                    if (currSeries.Name.Contains("OK"))
                    {
                        relativeSeries = chartProcess.Series["NGColumnSeries"];
                    }
                    relativeSeries.Points[hit.PointIndex].BorderColor = Color.Yellow;
                    this.lastSeriesTuple = (hit.Series, relativeSeries, hit.PointIndex, changeClickIndex);
                }
            }
            else
            {
                // A click that hits no point clears the highlight; the default tuple has null
                // series, so the next key press shows all units.
                if (!(this.lastSeriesTuple.Item1 is null))
                    this.lastSeriesTuple.Item1.Points[this.lastSeriesTuple.Item3].BorderColor = Color.Transparent;
                if (!(this.lastSeriesTuple.Item2 is null))
                    this.lastSeriesTuple.Item2.Points[this.lastSeriesTuple.Item3].BorderColor = Color.Transparent;
                this.lastSeriesTuple = default;
            }
        }

        /// <summary>
        /// Enter or Space redraws the area chart from the stored buckets, filtered by the current
        /// column selection.
        /// </summary>
        private void chartProcess_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
            {
                ProcessChartType chartType = ProcessChartType.Ok;
                if (this.lastSeriesTuple.Item1 is null)
                {
                    // No selection: all units with both OK and NG.
                    this.SetAreaChart(this.eachTimeProcessKeyPairs);
                }
                else
                {
                    // A partner series means both stacks are selected, so both results are shown
                    // for that unit.
                    if (!(this.lastSeriesTuple.Item2 is null))
                    {
                        chartType = ProcessChartType.OkNg;
                    }
                    else if (this.lastSeriesTuple.Item1.Name.Contains("OK"))
                    {
                        chartType = ProcessChartType.Ok;
                    }
                    else
                    {
                        chartType = ProcessChartType.Ng;
                    }

                    // The point's AxisLabel is the unit id passed as X in SetColumnChart, so it
                    // matches the inner keys of the bucket map.
                    this.SetAreaChart(this.eachTimeProcessKeyPairs, this.lastSeriesTuple.Item1.Points[this.lastSeriesTuple.Item3].AxisLabel, chartType);
                }
            }
        }
    }
}
