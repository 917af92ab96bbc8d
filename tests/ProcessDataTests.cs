/*
 * Exercises the process-data screen UcProcessData with its pager, search fields and date range,
 * and also the data manager's count query and the report button. SetTodaysRecords seeds 45 of
 * today's records and 5 of yesterday's. ShowScreen opens the screen, waits for the first page and
 * hands the form back for the test to dispose. Pages hold 20 rows newest first, so the 45 records
 * make pages of 20, 20 and 5.
 */
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.Managers.ProcessDatas;
using Garretor.Dispenser.UI.Forms.ProcessDatas;
using Garretor.Dispenser.UI.UserControls.Pages;
using Garretor.Dispenser.UI.UserControls.ProcessDatas;
using Garretor.Dispenser.UI.UserControls.ProcessReports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Garretor.Dispenser.Tests
{
    public class ProcessDataTests
    {
        /// <summary>
        /// 45 records of today, record i of unit U0(i % 3) and process P-i, every fifth without an
        /// end time, and 5 of yesterday.
        /// </summary>
        private static void SetTodaysRecords()
        {
            var records = new List<ProcessDataEntity>();
            // Yesterday's five records fall outside the default range and only show once a search
            // reaches back a day, which turns 45 into 50.
            records.AddRange(Enumerable.Range(0, 5).Select(i => TestApp.Record("U00", DateTime.Today.AddDays(-1).AddHours(i), DateTime.Today.AddDays(-1).AddHours(i), ProcessResultType.OK, "Y-" + i)));
            // The unit is i % 3 and starts are 10 minutes apart. Records with i = 0, 5, 10 and so
            // on have no end time.
            records.AddRange(Enumerable.Range(0, 45).Select(i => TestApp.Record("U0" + i % 3, DateTime.Today.AddMinutes(10 * i),
                i % 5 == 0 ? (DateTime?)null : DateTime.Today.AddMinutes(10 * i + 1), ProcessResultType.NG, "P-" + i)));
            TestApp.SetRecords(records);
        }

        private static (Form, UcProcessData, DataGridView, UcPage) ShowScreen()
        {
            var screen = new UcProcessData();
            Form form = TestApp.Show(screen);
            var grid = TestApp.Field<DataGridView>(screen, "DgvMain");
            TestApp.WaitUntil(() => grid.Rows.Count > 0, "the first page");
            return (form, screen, grid, TestApp.Field<UcPage>(screen, "_ucPage"));
        }

        private static List<string> ProcessIds(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ColProcessId"].Value).ToList();
        }

        [Fact]
        public void TodaysRecordsShowNewestFirstPageByPageAndNarrowByUnitAndProcessId()
        {
            SetTodaysRecords();
            var (form, screen, grid, page) = ShowScreen();
            using (form)
            {
                // The first page runs from P-44 down to P-25, with row numbers starting at 1.
                Assert.Equal(Enumerable.Range(25, 20).Reverse().Select(i => "P-" + i), ProcessIds(grid));
                Assert.Equal(1, grid.Rows[0].Cells["ColRowNum"].Value);
                Assert.Equal(45, page.PageModel.DataTotalCount);

                TestApp.Field<Button>(page, "BtnNext").PerformClick();
                TestApp.WaitUntil(() => ProcessIds(grid).First() == "P-24", "the second page");
                // Row numbers run on across pages, so the second page starts at 21 with P-24.
                Assert.Equal(21, grid.Rows[0].Cells["ColRowNum"].Value);

                // The spaces around the unit do not stop it matching U01. Ids containing P-1 are 1
                // and 10 to 19. Of these, i % 3 == 1 leaves 1, 10, 13, 16 and 19, shown newest
                // first, and the search goes back to page 1.
                TestApp.Field<TextBox>(screen, "txtUnitId").Text = " U01 ";
                TestApp.Field<TextBox>(screen, "txtProcessId").Text = "P-1";
                TestApp.Field<Button>(screen, "BtnSearch").PerformClick();
                TestApp.WaitUntil(() => grid.Rows.Count == 5, "the filtered rows");
                Assert.Equal(new[] { "P-19", "P-16", "P-13", "P-10", "P-1" }, ProcessIds(grid));
                Assert.Equal(1, page.PageModel.PageIndex);
            }
        }

        [Fact]
        public void PagerEnablesOnlyTheButtonsThatLeadToAnExistingPage()
        {
            SetTodaysRecords();
            var (form, _, grid, page) = ShowScreen();
            using (form)
            {
                Func<string, bool> enabled = name => TestApp.Field<Button>(page, name).Enabled;
                TestApp.WaitUntil(() => enabled("BtnNext"), "the pager's buttons");
                // On the first of three pages, only Next and Last lead anywhere.
                Assert.Equal(new[] { false, false, true, true }, new[] { "BtnFirst", "BtnPrevious", "BtnNext", "BtnLast" }.Select(enabled));

                TestApp.Field<Button>(page, "BtnLast").PerformClick();
                TestApp.WaitUntil(() => grid.Rows.Count == 5, "the last page");
                // Rows and buttons are awaited one after the other. On page 3 of 3 only First and
                // Previous stay enabled.
                TestApp.WaitUntil(() => !enabled("BtnNext"), "the pager's buttons");
                Assert.Equal(new[] { true, true, false, false }, new[] { "BtnFirst", "BtnPrevious", "BtnNext", "BtnLast" }.Select(enabled));
                Assert.Equal(3, page.PageModel.PageIndex);
            }
        }

        [Fact]
        public void ReversedRangeShowsTheErrorAndOverOneDayLoadsOnlyOnYes()
        {
            SetTodaysRecords();
            var (form, screen, grid, page) = ShowScreen();
            using (form)
            {
                var search = TestApp.Field<Button>(screen, "BtnSearch");
                // A start two days ahead lies after the end, so the search is refused and the
                // first page's 20 rows stay.
                TestApp.Field<DateTimePicker>(screen, "dtpStartTime").Value = DateTime.Today.AddDays(2);
                using (var boxes = new MessageBoxAnswers(DialogResult.OK))
                {
                    search.PerformClick();
                    TestApp.Pump();
                    Assert.Equal(new[] { "时间错误" }, boxes.Captions);
                }
                Assert.Equal(20, grid.Rows.Count);

                // A start of yesterday spans more than a day, so the confirmation box appears. No
                // keeps today's 45 records, and Yes loads all 50.
                TestApp.Field<DateTimePicker>(screen, "dtpStartTime").Value = DateTime.Today.AddDays(-1);
                using (var boxes = new MessageBoxAnswers(DialogResult.No))
                {
                    search.PerformClick();
                    TestApp.Pump();
                    Assert.Equal(new[] { "查询确认" }, boxes.Captions);
                }
                Assert.Equal(45, page.PageModel.DataTotalCount);

                using (new MessageBoxAnswers(DialogResult.Yes))
                {
                    search.PerformClick();
                    TestApp.WaitUntil(() => page.PageModel.DataTotalCount == 50, "the two days' records");
                }
            }
        }

        [Fact]
        public void AFailedSearchIsShownAndTheRowsStay()
        {
            SetTodaysRecords();
            var (form, screen, grid, _) = ShowScreen();
            using (form)
            {
                // Renaming the table makes the search query fail. The finally block renames it
                // back for the tests that follow.
                TestApp.WriteRecords(TestApp.DatabaseFile, new ProcessDataEntity[0], "ALTER TABLE ProcessDataEntity RENAME TO Gone");
                try
                {
                    using var boxes = new MessageBoxAnswers(DialogResult.OK);
                    TestApp.Field<Button>(screen, "BtnSearch").PerformClick();
                    TestApp.WaitUntil(() => boxes.Captions.Count == 1, "the error");
                }
                finally
                {
                    TestApp.WriteRecords(TestApp.DatabaseFile, new ProcessDataEntity[0], "ALTER TABLE Gone RENAME TO ProcessDataEntity");
                }
                // The error box leaves the rows of the last good search on screen.
                Assert.Equal(20, grid.Rows.Count);
            }
        }

        [Fact]
        public void TotalCountsEveryMatchingRecordWhateverThePage()
        {
            // Even i gives ids such as a%'0 and odd i gives plain ids such as a1, so six ids hold
            // the text %'. The count of 6 shows that these characters match literally.
            TestApp.SetRecords(Enumerable.Range(0, 12).Select(i => TestApp.Record("U1", DateTime.Today, DateTime.Today, ProcessResultType.OK, i % 2 == 0 ? "a%'" + i : "a" + i)));
            var manager = GlobalManager.Instance.GetManager<IProcessDataManager>("ProcessDataManager");
            string processId = "%'";
            Expression<Func<ProcessDataEntity, bool>> predicate = w => w.ProcessStartTime >= DateTime.Today;

            // This is page 2 of size 4 under Id descending. The six matches a%'10, 8, 6, 4, 2, 0
            // leave a%'2 and a%'0 for page 2, while the count is still all six.
            var (rows, count) = manager.GetListAndCountAsync(predicate.And(w => w.ProcessId.Contains(processId)), o => o.OrderByDescending(r => r.Id), 2, 4).Result;

            Assert.Equal(6, count);
            Assert.Equal(new[] { "a%'2", "a%'0" }, rows.Select(r => r.ProcessId));
        }

        [Fact]
        public void ReportButtonKeepsOneReportWindowOpen()
        {
            TestApp.SetRecords(new ProcessDataEntity[0]);
            var screen = new UcProcessData();
            using Form form = TestApp.Show(screen);
            var report = TestApp.Field<Button>(screen, "BtnReport");

            // Two clicks in a row still leave a single report window, holding a UcProcessReport as
            // its first control.
            report.PerformClick();
            report.PerformClick();
            TestApp.Pump(200);

            var open = Application.OpenForms.OfType<FrmReportBase<UcProcessReport>>().ToList();
            Assert.Single(open);
            Assert.IsType<UcProcessReport>(open[0].Controls[0]);
            open[0].Close();
        }
    }
}
