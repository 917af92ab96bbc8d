/*
 * Checks the two counter boxes, UcProcessTotalCount and UcProcessBatchCount, against a
 * ProcessUPHManager built over nine finished parts. SetNineParts seeds the database and registers
 * a new manager in GlobalManager before any box is made. Each box shows the parts, and a
 * double-click asks to clear and clears only on Yes. Clearing one counter leaves the manager's
 * other pair of counts. A restarted manager counts for the batch only records that end after the
 * last batch clear.
 */
using Garretor.Dispenser.Entities.ProcessDatas;
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.Managers.ProcessUPHs;
using Garretor.Dispenser.UI.UserControls.ProcessDatas;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Garretor.Dispenser.Tests
{
    public class CounterTests
    {
        /// <summary>
        /// 7 OK, 2 NG and one record that is neither, then the counters as the start reads them.
        /// </summary>
        private static IProcessUPHManager SetNineParts()
        {
            // The tenth record's result is 0, neither OK nor NG, so the boxes show 9, not 10.
            TestApp.SetRecords(Enumerable.Range(0, 10).Select(i => TestApp.Record("U1", DateTime.Today.AddHours(-2), DateTime.Today.AddHours(-1),
                i < 7 ? ProcessResultType.OK : i < 9 ? ProcessResultType.NG : (ProcessResultType)0)));
            var manager = new ProcessUPHManager(GlobalManager.Instance.FreeSql);
            GlobalManager.Instance.AddManager("ProcessUPHManager", manager);
            return manager;
        }

        private static void DoubleClick(TextBox box)
        {
            // Calls the box's protected OnMouseDoubleClick with a two-click left press at 5,5.
            TestApp.Call(box, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
        }

        [Fact]
        public void TotalCountShowsThePartsAndClearsOnYes()
        {
            IProcessUPHManager manager = SetNineParts();
            var box = new UcProcessTotalCount();
            using Form form = TestApp.Show(box);
            Assert.Equal("9", box.Text);

            using var boxes = new MessageBoxAnswers(DialogResult.Yes);
            DoubleClick(box);
            TestApp.WaitUntil(() => boxes.Captions.Count == 2, "the confirmation");

            // Yes answers both boxes: the confirmation first, then one shown with an empty
            // caption.
            Assert.Equal(new[] { "清零确认", "" }, boxes.Captions);
            Assert.Equal("0", box.Text);
            // Clearing the total leaves the batch counts at 7 + 2 = 9.
            Assert.Equal(9, manager.BatchUPH_OK + manager.BatchUPH_NG);
        }

        [Fact]
        public void BatchCountKeepsThePartsOnNoAndClearsOnYes()
        {
            IProcessUPHManager manager = SetNineParts();
            var box = new UcProcessBatchCount();
            using Form form = TestApp.Show(box);
            Assert.Equal("9", box.Text);

            using (var boxes = new MessageBoxAnswers(DialogResult.No))
            {
                DoubleClick(box);
                TestApp.Pump(300);
                // On No only the confirmation appears, and the count stays at 9.
                Assert.Single(boxes.Captions);
            }
            Assert.Equal("9", box.Text);

            using (var boxes = new MessageBoxAnswers(DialogResult.Yes))
            {
                DoubleClick(box);
                TestApp.WaitUntil(() => box.Text == "0", "the cleared count");
            }
            // Clearing the batch leaves the manager's process counts at 9.
            Assert.Equal(9, manager.ProcessUPH_OK + manager.ProcessUPH_NG);
        }

        [Fact]
        public void ClosedCountersStopListeningAndTheOpenOneStillClears()
        {
            IProcessUPHManager manager = SetNineParts();
            TestApp.Show(new UcProcessTotalCount()).Close();
            TestApp.Show(new UcProcessBatchCount()).Close();
            var box = new UcProcessTotalCount();
            using Form form = TestApp.Show(box);

            // Both clears run on a pool thread, off the UI thread, after two boxes have been shown
            // and closed, and the open box must still reach 0.
            System.Threading.Tasks.Task.Run(async () =>
            {
                await manager.ProcessUPHsClear();
                await manager.BatchUPHsClear();
            }).Wait();

            TestApp.WaitUntil(() => box.Text == "0", "the open counter cleared");
        }

        [Fact]
        public void RecordsEndedBeforeTheLastClearDoNotCountAfterARestart()
        {
            IProcessUPHManager manager = SetNineParts();
            manager.BatchUPHsClear().Wait();
            // After the batch clear, one OK record ending 30 minutes ago and one NG record ending
            // a minute from now are written.
            TestApp.WriteRecords(TestApp.DatabaseFile, new[]
            {
                TestApp.Record("U1", DateTime.Now.AddHours(-1), DateTime.Now.AddMinutes(-30), ProcessResultType.OK),
                TestApp.Record("U1", DateTime.Now, DateTime.Now.AddMinutes(1), ProcessResultType.NG)
            }, "SELECT 1");

            var restarted = new ProcessUPHManager(GlobalManager.Instance.FreeSql);

            // Only the NG record ends after the clear, giving batch (0, 1). The process counts
            // were never cleared here, so they are 7 + 1 OK and 2 + 1 NG.
            Assert.Equal((0, 1), (restarted.BatchUPH_OK, restarted.BatchUPH_NG));
            Assert.Equal((8, 3), (restarted.ProcessUPH_OK, restarted.ProcessUPH_NG));
        }
    }
}
