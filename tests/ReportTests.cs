/*
 * Tests of the process and UPH report screens, the process report manager and the Excel export,
 * run on records planted through TestApp in the local database or in separate database files. Most
 * tests plant records with SetRecords, then either drive a screen through Search or call the
 * manager directly. Cells, Rows and Sheet flatten grids, tables and sheets into arrays of rows, so
 * a whole result compares in one Assert.Equal. Records are counted by their end time, and Rec
 * gives each one a one-minute run ending at the time it is given. The manager's current database
 * and the signed-in user are shared state, so tests switch back to the local database and restore
 * the operator sign-in.
 */
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.Extensions;
using Garretor.Dispenser.Managers.ProcessReports;
using Garretor.Dispenser.UI.Forms;
using Garretor.Dispenser.UI.Forms.ProcessDatas;
using Garretor.Dispenser.UI.UserControls.ProcessReports;
using Garretor.User;
using Garretor.User.Entities.User;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static Garretor.Dispenser.Enums.ProcessResultType;
using static Garretor.Dispenser.Enums.ReportSegmentType;

namespace Garretor.Dispenser.Tests;

public class ReportTests
{
    /// <summary>
    /// Midnight two days before today, so a period from D to D plus two days ends today.
    /// </summary>
    private static readonly DateTime D = DateTime.Today.AddDays(-2);

    // Day 1: U01 OK 01:00, NG 02:00, U02 OK 03:00, OK 10:00; day 2: U01 OK, U03 NG, NG;
    // not counted: U04 without an end, U05 ending before the period.
    private static readonly ProcessDataEntity[] TwoDays =
    {
        Rec("U01", D.AddHours(1), OK), Rec("U01", D.AddHours(2), NG), Rec("U02", D.AddHours(3), OK), Rec("U02", D.AddHours(10), OK),
        Rec("U01", D.AddDays(1).AddHours(8), OK), Rec("U03", D.AddDays(1).AddHours(9), NG), Rec("U03", D.AddDays(1).AddHours(12), NG),
        TestApp.Record("U04", D.AddHours(5), null, NG), Rec("U05", D.AddMinutes(-1), OK),
    };

    [Fact]
    public void ProcessReportLocalSearchFillsOutputYieldAndUnitGrids()
    {
        using var form = LocalProcessReport(out var uc);

        // Day 1 counts the four records with an end inside it and day 2 the three, for 7 in all;
        // U04 and U05 add nothing.
        Assert.Equal(new[] { O("本机", 4, 3, 7) }, Cells(Grid(uc, "DgvMain")));
        // Yields are OK parts over all parts in percent, rounded to two places: 3 of 4 is 75.0, 1
        // of 3 is 33.33, and 4 of 7 is 57.14.
        Assert.Equal(new[] { O("本机", 75.0, 33.33, 57.14) }, Cells(Grid(uc, "DgvMain2")));
        // Each unit row holds its NG count, then its total: U01 has 1 NG of 3, U02 none of 2 and
        // U03 2 of 2.
        Assert.Equal(new[] { O("U01", 1, 3), O("U02", 0, 2), O("U03", 2, 2) }, Cells(Grid(uc, "DgvSub")));
    }

    [Fact]
    public void UPHReportLocalSearchCountsEachHour()
    {
        TestApp.SetRecords(TwoDays);
        using var form = new FrmMain();
        form.Show();
        var tabs = form.Controls.OfType<TabControl>().Single();
        tabs.SelectedIndex = 1;
        var uc = (UcUPHReport)tabs.TabPages[1].Controls[0];
        // Mode 0 over one day gives a column per hour.
        Search(uc, 0, D, D.AddDays(1));
        TestApp.WaitUntil(() => Grid(uc, "DgvMain2").DataSource != null, "the UPH grids");

        // Device, 24 hours, sum: a part in the hours from 01:00, 02:00 (NG), 03:00 and 10:00.
        object[] parts = new object[26], yields = new object[26];
        parts[0] = yields[0] = "本机";
        for (int h = 1; h <= 24; h++)
        {
            // Column h holds the hour starting at h-1 o'clock, and an end exactly on the hour
            // counts in the later hour, so 01:00 lands in column 2. The NG part at 02:00 makes
            // column 3 a part with a yield of 0.
            parts[h] = h == 2 || h == 3 || h == 4 || h == 11 ? 1 : 0;
            yields[h] = h == 2 || h == 4 || h == 11 ? 100.0 : 0.0;
        }
        (parts[25], yields[25]) = (4, 75.0);
        Assert.Contains("01:00", Grid(uc, "DgvMain").Columns[2].HeaderText);
        Assert.Equal(new[] { parts }, Cells(Grid(uc, "DgvMain")));
        Assert.Equal(new[] { yields }, Cells(Grid(uc, "DgvMain2")));
    }

    [Fact]
    public void MultiSearchGivesARowPerGoodFileAtItsIndexThenSumsAndYieldsOfAllPartsAndRefusesOtherFiles()
    {
        var manager = Manager();
        TestApp.SetRecords(new[] { Rec("L1", D.AddHours(1), OK) });
        string dir = NewDir();
        string F(string name) => Path.Combine(dir, name + ".db");
        TestApp.WriteRecords(F("A"), new[] { Rec("U1", D.AddHours(1), OK), Rec("U1", D.AddDays(1).AddHours(1), NG) });
        TestApp.WriteRecords(F("B"), new[] { Rec("U7", D.AddHours(2), NG), Rec("U8", D.AddHours(3), OK), Rec("U8", D.AddDays(1), OK) });
        File.WriteAllText(F("text"), "a text file, not a database");
        TestApp.WriteRecords(F("old"), new ProcessDataEntity[0], "CREATE TABLE ProcessDataEntity (Id INTEGER PRIMARY KEY, ProcessId TEXT, UnitId TEXT, ProcessStartTime TEXT, ProcessEndTime TEXT)");

        DataTable product = new DataTable(), yield = new DataTable();
        var checks = new List<bool>();
        var units = new List<object[][]>();
        int index = 0;
        // The text file, the file with the old table layout and the missing path must all fail the
        // check, so only A and B add rows.
        foreach (string name in new[] { "A", "text", "old", "missing", "B" })
        {
            manager.SwitchDispDatas(F(name));
            checks.Add(manager.CheckProcessDatabase().Result);
            if (checks.Last())
            {
                // index counts only good files, so B's row goes at index 1 and not at its place in
                // the list.
                manager.GetProcessReport(product, yield, D, D.AddDays(3), Day1, name, index++).Wait();
                // The unit report uses a shorter period than the process report.
                units.Add(Rows(manager.GetProcessUnitReport(D, D.AddDays(2)).Result));
            }
        }
        // With no path the manager goes back to the local database, as the read of L1 below shows.
        manager.SwitchDispDatas();
        // Adds the sum rows and columns once every file's row is in.
        manager.UpdateTablesStatistics(product, yield);

        // Days 1, 2 and 3 (no parts), then the sums; an overall yield counts all the parts of its row or column.
        Assert.Equal(new[] { true, false, false, false, true }, checks);
        // The check must not create a database at a path that does not exist.
        Assert.False(File.Exists(F("missing")));
        // B's record ending at D plus one day sits on the boundary and counts on day 2.
        Assert.Equal(new[] { O("A", 1, 1, 0, 2), O("B", 2, 1, 0, 3), O("", 3, 2, 0, 5) }, Rows(product));
        // The bottom-right yield is 3 OK parts of 5, so 60.0, not 58.33, the mean of 50.0 and
        // 66.67.
        Assert.Equal(new[] { O("A", 100.0, 0.0, 0.0, 50.0), O("B", 50.0, 100.0, 0.0, 66.67), O("", 66.67, 50.0, 0.0, 60.0) }, Rows(yield));
        Assert.Equal(new[] { O("U1", 1, 2), O("", 1, 2) }, units[0]);
        Assert.Equal(new[] { O("U7", 1, 1), O("U8", 0, 2), O("", 1, 3) }, units[1]);
        Assert.Equal("L1", manager.GetProcessUnitReport(D, D.AddDays(2)).Result.Rows[0][0]);
    }

    [Fact]
    public void ExportWritesEachTableGroupOnItsSheetWithItsSumRows()
    {
        using var form = LocalProcessReport(out var uc);
        var tables = TestApp.Field<Dictionary<string, DataTable[]>>(uc, "_dataTables");
        string dir = NewDir(), file = Path.Combine(dir, "report.xlsx");
        // Fills the target with text beforehand, so the workbook can only be read below if the
        // export replaces the old content.
        File.WriteAllText(file, new string('x', 100000));

        ExcelExtension.ExportMultiTableInMultiSheet(file, tables);

        using var stream = File.OpenRead(file);
        var book = new XSSFWorkbook(stream);
        var columns = tables.First().Value[0].Columns;
        string title = $"生产统计【{D:yyyy/MM/dd}-{D.AddDays(2):yyyy/MM/dd}】", d1 = columns[1].ColumnName, d2 = columns[2].ColumnName;
        Assert.Equal(new[] { "生产统计汇总", "单元NG明细" }, Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
        // Numeric cells come back as doubles. The yield block follows a blank row, under a title
        // row left empty.
        Assert.Equal(new[]
        {
            O(title), O("设备", d1, d2, "合计"), O("本机", 4.0, 3.0, 7.0), O("合计", 4.0, 3.0, 7.0), O(),
            O(""), O("设备", d1, d2, "平均"), O("本机", 75.0, 33.33, 57.14), O("平均", 75.0, 33.33, 57.14),
        }, Sheet(book.GetSheetAt(0)));
        // Each title row is merged across the four columns of its table.
        Assert.Equal(new[] { "A1:D1", "A6:D6" }, book.GetSheetAt(0).MergedRegions.Select(r => r.FormatAsString()));
        Assert.Equal(new[]
        {
            O("本机" + title), O("单元ID", "NG数量", "合计"), O("U01", 1.0, 3.0), O("U02", 0.0, 2.0), O("U03", 2.0, 2.0), O("合计", 3.0, 7.0),
        }, Sheet(book.GetSheetAt(1)));
        // A path in a directory that does not exist must raise an IOException.
        Assert.ThrowsAny<IOException>(() => ExcelExtension.ExportMultiTableInMultiSheet(Path.Combine(dir, "no", "x.xlsx"), tables));
    }

    [Fact]
    public void SegmentsRunFromTheStartToTheEndAndABoundaryRecordCountsInTheLaterOne()
    {
        var manager = Manager();
        void Check(bool uph, ReportSegmentType mode, DateTime start, DateTime end, int[] parts, params DateTime[] ends)
        {
            // Every call replaces the planted records, so each case counts only its own ends.
            TestApp.SetRecords(ends.Select(e => Rec("U", e, OK)));
            var report = uph ? manager.GetUPHReport(new DataTable(), new DataTable(), start, end, mode, "M") : manager.GetProcessReport(new DataTable(), new DataTable(), start, end, mode, "M");
            // Item1 is the parts table; only its first row's counts after the device column are
            // compared.
            Assert.Equal(parts, report.Result.Item1.Rows[0].ItemArray.Skip(1).Cast<int>());
        }
        // y is yesterday, s twenty days back, and m the first day of the month four months before
        // yesterday's.
        DateTime y = DateTime.Today.AddDays(-1), s = DateTime.Today.AddDays(-20), m = new DateTime(y.Year, y.Month, 1).AddMonths(-4);

        // [01:30, 04:30) [04:30, 07:30) [07:30, 08:00]; 01:24 is before the start.
        Check(false, Hour1, y.AddHours(1.5), y.AddHours(8), new[] { 2, 1, 1 }, y.AddHours(1.5), y.AddHours(4.5).AddSeconds(-1), y.AddHours(4.5), y.AddHours(7.9), y.AddHours(1.4));
        // Seven hours from 01:30, the last [07:30, 08:00].
        Check(true, Hour1, y.AddHours(1.5), y.AddHours(8), new[] { 0, 1, 0, 0, 0, 0, 2 }, y.AddHours(2.5), y.AddHours(7.5), y.AddHours(7.9));
        // Days from noon: [s 12:00, s+1) [s+1, s+2) [s+2, s+2 06:00].
        Check(false, Day1, s.AddHours(12), s.AddDays(2).AddHours(6), new[] { 1, 1, 1 }, s.AddHours(11), s.AddHours(12), s.AddDays(1), s.AddDays(2).AddHours(5));
        // Weeks from the start's day: [s 12:00, s+7) [s+7, s+14) [s+14, s+15].
        Check(true, Week1, s.AddHours(12), s.AddDays(15), new[] { 1, 1, 1 }, s.AddDays(7).AddSeconds(-1), s.AddDays(7), s.AddDays(14));
        // Months from the 15th: [m+14, m+1M) [m+1M, m+2M) [m+2M, m+2M+9].
        Check(false, Month1, m.AddDays(14), m.AddMonths(2).AddDays(9), new[] { 1, 1, 1 }, m.AddDays(13), m.AddMonths(1).AddSeconds(-1), m.AddMonths(1), m.AddMonths(2).AddDays(8));
        // The whole period.
        Check(true, HalfMonth1, y.AddHours(1), y.AddHours(5), new[] { 2 }, y.AddHours(0.9), y.AddHours(1), y.AddHours(4.9));
    }

    [Fact]
    public void APeriodOverAModesLimitShowsItsErrorAndLoadsNothing()
    {
        TestApp.SetRecords(TwoDays);
        // Mode 2 of the process report and mode 4 of the UPH report, each with a period one second
        // longer than the given number of days.
        foreach (var (screen, mode, days, caption) in new (Control, int, int, string)[] { (new UcProcessReport(), 2, 56, "周报表"), (new UcUPHReport(), 4, 5, "时间区间UPH报表") })
        {
            using var form = TestApp.Show(screen);
            // Answers each message box with OK and records its caption.
            using var boxes = new MessageBoxAnswers(DialogResult.OK);
            Search(screen, mode, D.AddDays(2 - days).AddSeconds(-1), D.AddDays(2));
            TestApp.WaitUntil(() => boxes.Captions.Count > 0, "the error");
            // Gives any load that would follow the error time to run before the checks.
            TestApp.Pump(300);
            Assert.Equal(new[] { caption }, boxes.Captions);
            // A refused period leaves the screen's tables unset and its main grid empty.
            Assert.Null(TestApp.Field<Dictionary<string, DataTable[]>>(screen, "_dataTables"));
            Assert.Null(Grid(screen, "DgvMain").DataSource);
        }
    }

    [Fact]
    public void ExportIsEnabledOnlyForARoleAboveOperator()
    {
        TestApp.Start();
        // A screen loaded with nobody signed in still follows the later sign-ins.
        GlobalUserManager.Instance.Logout();
        using var f0 = TestApp.Show(new UcUPHReport());
        GlobalUserManager.Instance.Login(new UserInfo { Name = "operator", Role = UserRole.Operator });
        using var f1 = TestApp.Show(new UcProcessReport());
        using var f2 = TestApp.Show(new UcUPHReport());
        var buttons = new[] { f0, f1, f2 }.Select(f => TestApp.Field<Button>(f.Controls[0], "BtnMultiExport")).ToList();
        try
        {
            Assert.All(buttons, b => Assert.False(b.Enabled));
            GlobalUserManager.Instance.Login(new UserInfo { Name = "admin", Role = UserRole.Administrator });
            Assert.All(buttons, b => Assert.True(b.Enabled));
            GlobalUserManager.Instance.Login(new UserInfo { Name = "operator", Role = UserRole.Operator });
            Assert.All(buttons, b => Assert.False(b.Enabled));
        }
        finally
        {
            // Leaves the operator signed in for the other tests, whatever the asserts did.
            GlobalUserManager.Instance.Login(new UserInfo { Name = "operator", Role = UserRole.Operator });
        }
    }

    /// <summary>
    /// The run starts one minute before the end, and the reports go by the end time.
    /// </summary>
    private static ProcessDataEntity Rec(string unit, DateTime end, ProcessResultType result) => TestApp.Record(unit, end.AddMinutes(-1), end, result);

    private static object[] O(params object[] values) => values;

    private static IProcessReportManager Manager()
    {
        TestApp.Start();
        var manager = GlobalManager.Instance.GetManager<IProcessReportManager>("ProcessReportManager");
        // With no path the manager reads the local database that TestApp.Start prepares.
        manager.SwitchDispDatas();
        return manager;
    }

    /// <summary>
    /// A fresh directory under the temp path, named by a new GUID, so runs share no files.
    /// </summary>
    private static string NewDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "report-tests-" + Guid.NewGuid().ToString("N"))).FullName;

    private static DataGridView Grid(Control screen, string name) => TestApp.Field<DataGridView>(screen, name);

    private static void Search(Control screen, int mode, DateTime start, DateTime end)
    {
        // The mode is the combo box index; the times are set before the click that starts the
        // search.
        TestApp.Field<ComboBox>(screen, "CbbStutas").SelectedIndex = mode;
        TestApp.Field<DateTimePicker>(screen, "dtpStartTime").Value = start;
        TestApp.Field<DateTimePicker>(screen, "dtpEndTime").Value = end;
        TestApp.Field<Button>(screen, "BtnSearch").PerformClick();
    }

    /// <summary>
    /// The process report window after a day-mode local search of the two days.
    /// </summary>
    private static Form LocalProcessReport(out UcProcessReport uc)
    {
        TestApp.SetRecords(TwoDays);
        var form = new FrmReportBase<UcProcessReport>();
        form.Show();
        // screen copies the out parameter, which the lambda below cannot capture.
        var screen = uc = form.Controls.OfType<UcProcessReport>().Single();
        Search(uc, 1, D, D.AddDays(2));
        // Waits for both the yield grid and the unit grid before the form is handed back.
        TestApp.WaitUntil(() => Grid(screen, "DgvMain2").DataSource != null && Grid(screen, "DgvSub").DataSource != null, "the process report grids");
        return form;
    }

    /// <summary>
    /// The rows of cell values, in grid order.
    /// </summary>
    private static object[][] Cells(DataGridView grid) =>
        grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray();

    // Column 0 as text: the sum rows' first cell is left for the screens to label.
    private static object[][] Rows(DataTable table) =>
        table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select((v, i) => i == 0 ? Convert.ToString(v) : v).ToArray()).ToArray();

    /// <summary>
    /// A row that does not exist, such as the blank one between the blocks, becomes an empty array.
    /// Numeric cells are read as doubles and the rest as strings.
    /// </summary>
    private static object[][] Sheet(ISheet sheet) =>
        Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => sheet.GetRow(i)?.Cells.Select(c => c.CellType == CellType.Numeric ? (object)c.NumericCellValue : c.StringCellValue).ToArray() ?? O()).ToArray();
}
