/*
 * Drives FrmProcessDataChart from start to finish on fixed records of yesterday. It checks the
 * per-unit OK/NG columns with their totals, the half-hour timeline, selecting column segments by
 * click and Enter, and the refusal of a period longer than a day. Each test seeds the database
 * through TestApp.SetRecords. Open then shows the window and waits on the form's static IsComplete
 * flag before charts and labels are read through TestApp.Field. Record end times land on the next
 * half-hour mark, and the expected bucket strings are built from those rounded times.
 */
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.UI.Forms.ProcessDatas;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Garretor.Dispenser.Tests
{
    public class ChartTests
    {
        /// <summary>
        /// Every record time and expected label is built from this date, so the expectations hold
        /// whatever day the tests run on.
        /// </summary>
        private static readonly DateTime Yesterday = DateTime.Today.AddDays(-1);

        /// <summary>
        /// Yesterday 08:00 to 11:00, in the order they are written: U01 OK 3 NG 1, U02 OK 2 NG 1,
        /// U03 NG 1; U09 lies before the start and after the end. Half-hour buckets 08:00 ... 11:00:
        /// OK 0 2 0 0 2 0 1, NG 0 0 1 1 0 0 1.
        /// </summary>
        private static void SetDayRecords()
        {
            // Ended gives every record a three-minute run. U09 ending 08:01 therefore starts at
            // 07:58, before an 08:00 start, and U09 ending 11:10 lies past an 11:00 end. The
            // records are written out of time order.
            TestApp.SetRecords(new[]
            {
                Ended("U02", 8, 10, ProcessResultType.OK),  // 08:30
                Ended("U09", 8, 1, ProcessResultType.OK),   // started 07:58, before the period
                Ended("U01", 8, 20, ProcessResultType.OK),  // 08:30
                Ended("U03", 9, 15, ProcessResultType.NG),  // 09:30
                Ended("U01", 8, 50, ProcessResultType.NG),  // 09:00
                Ended("U01", 9, 40, ProcessResultType.OK),  // 10:00
                Ended("U02", 9, 55, ProcessResultType.OK),  // 10:00
                Ended("U02", 10, 35, ProcessResultType.NG), // 11:00
                Ended("U01", 10, 45, ProcessResultType.OK), // 11:00
                Ended("U09", 11, 10, ProcessResultType.NG), // ends after the period
            });
        }

        [Fact]
        public void TheWindowShowsEachUnitsColumnsTotalsAndTheHalfHourTimeline()
        {
            SetDayRecords();
            using var form = Open(Yesterday.AddHours(8), Yesterday.AddHours(11));
            var columns = TestApp.Field<Chart>(form, "chartProcess");
            var flow = TestApp.Field<Chart>(form, "chartProcessFlow");

            // Columns go by unit in unit order. U03 has no OK but still gets a zero point beside
            // its NG. The totals are OK 3 + 2 + 0 = 5 and NG 1 + 1 + 1 = 3, which together make
            // the 8 in the title.
            Assert.Equal("U01:3 U02:2 U03:0", Points(columns.Series["OKColumnSeries"]));
            Assert.Equal("U01:1 U02:1 U03:1", Points(columns.Series["NGColumnSeries"]));
            Assert.Equal("各单元产量（合计 8 pcs）", columns.Titles[0].Text);
            Assert.Equal("【OK】5 pcs", columns.Series["OKColumnSeries"].LegendText);
            Assert.Equal("【NG】3 pcs", columns.Series["NGColumnSeries"].LegendText);

            // There are seven buckets, 08:00 to 11:00. OK holds U02 08:10 and U01 08:20 in 08:30,
            // U01 09:40 and U02 09:55 in 10:00, and U01 10:45 in 11:00. NG holds 08:50 in 09:00,
            // 09:15 in 09:30 and 10:35 in 11:00. AreaSeries1 carries OK and AreaSeries2 carries
            // NG.
            Assert.Equal(Buckets(8, 0, 2, 0, 0, 2, 0, 1), Points(flow.Series["AreaSeries1"]));
            Assert.Equal(Buckets(8, 0, 0, 1, 1, 0, 0, 1), Points(flow.Series["AreaSeries2"]));
            Assert.Equal($"产量走势（{Yesterday:yyyyMMdd}0800 - {Yesterday:yyyyMMdd}1100）", TestApp.Field<Label>(form, "txtChartProcessFlowTitle").Text);
            form.Close();
        }

        [Fact]
        public void EndTimesRoundUpToTheHalfHourAndBucketsRunFromTheStartsHourToThePeriodsEnd()
        {
            TestApp.SetRecords(new[]
            {
                Ended("U01", 10, 5, ProcessResultType.OK),  // 10:30
                Ended("U01", 10, 30, ProcessResultType.OK), // 10:30
                Ended("U01", 10, 31, ProcessResultType.NG), // 11:00
                Ended("U02", 11, 10, ProcessResultType.NG), // 11:30, the last bucket, past the end
            });
            // From 09:47 the keys start at 09:00, the start's hour, and end at 11:30, the first
            // mark at or after 11:10, which gives six keys. A record ending 10:05 and one ending
            // exactly 10:30 both land in 10:30, while 10:31 goes to 11:00.
            using (var form = Open(Yesterday.AddHours(9).AddMinutes(47), Yesterday.AddHours(11).AddMinutes(10)))
            {
                Assert.Equal(BucketKeys(9, 6), string.Join(" ", form.eachTimeProcessKeyPairs.Keys));
                // Only buckets that hold records appear here, and each unit's pair reads OK count,
                // then NG count.
                Assert.Equal("1030:U01=2/0 1100:U01=0/1 1130:U02=0/1", Filled(form));
                form.Close();
            }

            // A period reaching into the future ends at the first half-hour mark from now on.
            DateTime before = DateTime.Now;
            using (var form = Open(DateTime.Today, DateTime.Today.AddDays(1)))
            {
                string last = form.eachTimeProcessKeyPairs.Keys.Last();
                // The mark is taken both before opening and after loading, since the clock may
                // cross a half-hour mark in between.
                Assert.Contains(last, new[] { Mark(before), Mark(DateTime.Now) });
                Assert.Equal(DateTime.Today.ToString("yyyyMMdd0000"), form.eachTimeProcessKeyPairs.Keys.First());
                // There is one key per half hour from midnight to the last key. For example, a
                // last key of 14:30 gives 870 / 30 + 1 = 30 keys.
                Assert.Equal((DateTime.ParseExact(last, "yyyyMMddHHmm", null) - DateTime.Today).TotalMinutes / 30 + 1, form.eachTimeProcessKeyPairs.Count);
                form.Close();
            }
        }

        [Fact]
        public void ClicksSelectOneSegmentBothOrNoneAndEnterFiltersTheTimeline()
        {
            SetDayRecords();
            using var form = Open(Yesterday.AddHours(8), Yesterday.AddHours(11));
            var columns = TestApp.Field<Chart>(form, "chartProcess");
            var flow = TestApp.Field<Chart>(form, "chartProcessFlow");
            var flowTitle = TestApp.Field<Label>(form, "txtChartProcessFlowTitle");
            Series ok = columns.Series["OKColumnSeries"], ng = columns.Series["NGColumnSeries"];
            // Finds a chart point whose hit test matches, then calls the click handler directly
            // with a left click there. Each step below sends Enter through the key handler after
            // its click and only then reads the timeline.
            void Click(Func<HitTestResult, bool> where)
            {
                Point at = Find(columns, where);
                TestApp.Call(form, "chartProcess_Click", columns, new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
            }
            void Enter() => TestApp.Call(form, "chartProcess_KeyDown", columns, new KeyEventArgs(Keys.Enter));
            string Timeline() => string.Join(" | ", flow.Series.Select(s => s.Name + " " + Points(s)));

            // U01's OK segment: only U01's OK.
            Click(h => h.Series == ok && h.PointIndex == 0);
            Enter();
            // U01's OK records end at 08:20, 09:40 and 10:45, which round to 08:30, 10:00 and
            // 11:00. The chosen point gets a yellow border.
            Assert.Equal("AreaSeries1 " + Buckets(8, 0, 1, 0, 0, 1, 0, 1), Timeline());
            Assert.StartsWith("单元U01 产量走势", flowTitle.Text);
            Assert.Equal(Color.Yellow, ok.Points[0].BorderColor);

            // The same segment again: U01's OK and NG, both highlighted.
            Click(h => h.Series == ok && h.PointIndex == 0);
            Enter();
            // A second click on the segment already chosen adds the unit's other segment. U01's NG
            // ended 08:50, so AreaSeries2 has a 1 at 09:00 only.
            Assert.Equal("AreaSeries1 " + Buckets(8, 0, 1, 0, 0, 1, 0, 1) + " | AreaSeries2 " + Buckets(8, 0, 0, 1, 0, 0, 0, 0), Timeline());
            Assert.Equal(new[] { Color.Yellow, Color.Yellow }, new[] { ok.Points[0].BorderColor, ng.Points[0].BorderColor });

            // Another unit's NG segment starts over with one segment: only U03's NG.
            Click(h => h.Series == ng && h.PointIndex == 2);
            Enter();
            // U03's NG ended 09:15, which lands in 09:30. U01's borders go back to transparent,
            // because only the new segment stays chosen.
            Assert.Equal("AreaSeries2 " + Buckets(8, 0, 0, 0, 1, 0, 0, 0), Timeline());
            Assert.Equal(new[] { Color.Transparent, Color.Transparent, Color.Yellow }, new[] { ok.Points[0].BorderColor, ng.Points[0].BorderColor, ng.Points[2].BorderColor });

            // Beside every column: all units again, nothing highlighted.
            Click(h => h.Series is null);
            // A click that hits no series clears the choice, and the timeline returns to all units
            // with the first test's buckets.
            Enter();
            Assert.Equal("AreaSeries1 " + Buckets(8, 0, 2, 0, 0, 2, 0, 1) + " | AreaSeries2 " + Buckets(8, 0, 0, 1, 1, 0, 0, 1), Timeline());
            Assert.StartsWith("产量走势", flowTitle.Text);
            Assert.Equal(Color.Transparent, ng.Points[2].BorderColor);
            form.Close();
        }

        [Fact]
        public void APeriodOfTwoDaysShowsTheErrorAndLeavesNoWindowOpen()
        {
            TestApp.SetRecords(new ProcessDataEntity[0]);
            using var boxes = new MessageBoxAnswers(DialogResult.OK);
            // The period runs from the day before yesterday to today, two days, which the window
            // refuses with an error box.
            using var form = new FrmProcessDataChart(Tuple.Create(Yesterday.AddDays(-1), DateTime.Today));
            form.Show();
            TestApp.WaitUntil(() => boxes.Captions.Count == 1, "the error box");
            // The pump gives the window time to close after the box before its state is read.
            TestApp.Pump(200);

            Assert.Equal(new[] { "时间错误" }, boxes.Captions);
            Assert.False(FrmProcessDataChart.IsVisible);
            // Mono keeps a form closed during its Load in OpenForms, disposed and hidden.
            Assert.True(form.IsDisposed);
            Assert.DoesNotContain(Application.OpenForms.OfType<FrmProcessDataChart>(), f => f.Visible);
            // The static flag that Open waits on is set even after this refused load.
            Assert.True(FrmProcessDataChart.IsComplete);
        }

        /// <summary>
        /// Each record ends at the given time yesterday and starts three minutes earlier. Its start
        /// is what puts U09 before an 08:00 period.
        /// </summary>
        private static ProcessDataEntity Ended(string unit, int hour, int minute, ProcessResultType result)
        {
            DateTime end = Yesterday.AddHours(hour).AddMinutes(minute);
            return TestApp.Record(unit, end.AddMinutes(-3), end, result);
        }

        /// <summary>
        /// Waits until the static IsComplete flag is set and the timeline has series, so that the
        /// asserts read a filled chart.
        /// </summary>
        private static FrmProcessDataChart Open(DateTime start, DateTime end)
        {
            var form = new FrmProcessDataChart(Tuple.Create(start, end));
            form.Show();
            var flow = TestApp.Field<Chart>(form, "chartProcessFlow");
            TestApp.WaitUntil(() => FrmProcessDataChart.IsComplete && flow.Series.Count > 0, "the chart's load");
            return form;
        }

        /// <summary>
        /// Gives one "label:value" pair per point, in point order, taking the first Y value.
        /// </summary>
        private static string Points(Series series) => string.Join(" ", series.Points.Select(p => p.AxisLabel + ":" + p.YValues[0]));

        // Timeline points of yesterday from the hour on, one per half hour: "MMddHHmm:value ...".
        private static string Buckets(int hour, params int[] values) =>
            string.Join(" ", values.Select((v, i) => Yesterday.AddHours(hour).AddMinutes(30 * i).ToString("MMddHHmm") + ":" + v));

        /// <summary>
        /// Builds the expected timeline keys: count keys in yyyyMMddHHmm form, 30 minutes apart
        /// from the hour on. For example, BucketKeys(9, 6) runs from 09:00 to 11:30.
        /// </summary>
        private static string BucketKeys(int hour, int count) =>
            string.Join(" ", Enumerable.Range(0, count).Select(i => Yesterday.AddHours(hour).AddMinutes(30 * i).ToString("yyyyMMddHHmm")));

        // The buckets that hold records: "HHmm:unit=OK/NG ...".
        private static string Filled(FrmProcessDataChart form) => string.Join(" ", form.eachTimeProcessKeyPairs
            .Where(b => b.Value.Count > 0)
            .Select(b => b.Key.Substring(8) + ":" + string.Join(",", b.Value.Select(u => $"{u.Key}={u.Value[0]}/{u.Value[1]}"))));

        // The first half-hour mark at or after the time.
        private static string Mark(DateTime time)
        {
            // Starts at the whole hour and steps by 30 minutes. So 14:10 gives 14:30, exactly
            // 14:00 stays 14:00, and 14:00:05 gives 14:30.
            DateTime mark = time.Date.AddHours(time.Hour);
            while (mark < time)
            {
                mark = mark.AddMinutes(30);
            }
            return mark.ToString("yyyyMMddHHmm");
        }

        // A point of the chart where HitTest gives the wanted answer, found by scanning.
        private static Point Find(Chart chart, Func<HitTestResult, bool> wanted)
        {
            // Scans top to bottom and left to right, every second pixel each way, so the first hit
            // from the top left is used. A target narrower than two pixels can be missed.
            for (int y = 0; y < chart.ClientSize.Height; y += 2)
            {
                for (int x = 0; x < chart.ClientSize.Width; x += 2)
                {
                    if (wanted(chart.HitTest(x, y)))
                    {
                        return new Point(x, y);
                    }
                }
            }
            throw new InvalidOperationException("No such point on the chart.");
        }
    }
}
