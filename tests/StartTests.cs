/*
 * Starts the test application, checks that its database file exists, plants one record ending
 * today and opens the main window, then checks the two tab pages, the UPH screen on the second tab
 * and the two counters in the flow panel.
 */
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.UI.Forms;
using Garretor.Dispenser.UI.UserControls.ProcessDatas;
using Garretor.Dispenser.UI.UserControls.ProcessReports;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Garretor.Dispenser.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartCreatesTheDatabaseAndShowsTheMainWindowWithItsScreens()
        {
            TestApp.Start();
            Assert.True(File.Exists(TestApp.DatabaseFile));
            TestApp.SetRecords(new[] { TestApp.Record("U01", DateTime.Today.AddHours(1), DateTime.Today.AddHours(1).AddMinutes(1), ProcessResultType.OK) });

            using var form = new FrmMain();
            form.Show();
            var tabs = form.Controls.OfType<TabControl>().Single();
            var processData = tabs.TabPages[0].Controls.OfType<UcProcessData>().Single();
            var grid = TestApp.Field<DataGridView>(processData, "DgvMain");
            // The process data screen loads today's records by itself, so the single planted
            // record must come to show as one row.
            TestApp.WaitUntil(() => grid.Rows.Count == 1, "today's record in the grid");

            Assert.Equal(new[] { "制程数据", "UPH报表" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.IsType<UcUPHReport>(tabs.TabPages[1].Controls[0]);
            var counters = form.Controls.OfType<FlowLayoutPanel>().Single().Controls;
            // Both counters must have set their text by the time the grid is filled.
            Assert.NotNull(counters.OfType<UcProcessTotalCount>().Single().Text);
            Assert.NotNull(counters.OfType<UcProcessBatchCount>().Single().Text);
        }
    }
}
