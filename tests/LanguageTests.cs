/*
 * Switches the shared language pack between en-US and zh-CN and checks the screens that listen to
 * it. Each switch to en-US is undone in a finally block, because the pack is static and shared
 * with the other tests. Listeners reads the handlers currently on OnLanguageChanged. The tests use
 * it to wait for a screen to subscribe and to check that closed screens have left.
 */
using Garretor.Dispenser.UI.UserControls.ProcessDatas;
using Garretor.Dispenser.UI.UserControls.ProcessReports;
using Garretor.Internationalization;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Garretor.Dispenser.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void ScreenTextsFollowTheCulture()
        {
            TestApp.SetRecords(new Entities.ProcessDatas.ProcessDataEntity[0]);
            var screen = new UcProcessData();
            using Form form = TestApp.Show(screen);
            var search = TestApp.Field<Button>(screen, "BtnSearch");
            var unitColumn = TestApp.Field<DataGridViewColumn>(screen, "ColUnitId");
            // Load only reaches screens that are already subscribed, so the switch waits until
            // this screen's handler is on the event.
            TestApp.WaitUntil(() => Listeners().Any(d => d.Target == screen), "the loaded screen listening to the language");

            try
            {
                GlobalInternationalizationManager.Language.Load("en-US");
                Assert.Equal("Search", search.Text);
                Assert.Equal("Unit ID", unitColumn.HeaderText);
            }
            finally
            {
                GlobalInternationalizationManager.Language.Load("zh-CN");
            }
            Assert.Equal("查询", search.Text);
        }

        [Fact]
        public void ReportScreensStartInTheSecondModeKeepTheChosenOneThroughALanguageChangeAndStopListeningOnceClosed()
        {
            TestApp.Start();
            var screens = new Control[] { new UcProcessReport(), new UcUPHReport() };
            var forms = screens.Select(TestApp.Show).ToList();
            var modes = screens.Select(s => TestApp.Field<ComboBox>(s, "CbbStutas")).ToList();
            // Both report screens start with the second mode chosen. Index 3 is set next, so that
            // a reset to the start mode would show.
            Assert.All(modes, m => Assert.Equal(1, m.SelectedIndex));

            modes.ForEach(m => m.SelectedIndex = 3);
            try
            {
                GlobalInternationalizationManager.Language.Load("en-US");
                Assert.All(modes, m => Assert.Equal(3, m.SelectedIndex));
            }
            finally
            {
                GlobalInternationalizationManager.Language.Load("zh-CN");
            }

            forms.ForEach(f => f.Close());
            TestApp.Pump(100);
            // After closing, no handler on the event still targets either screen.
            Assert.DoesNotContain(Listeners(), d => screens.Contains(d.Target));
        }

        private static Delegate[] Listeners()
        {
            // A field-like event keeps its delegate in a private field of the same name. That
            // field is null when nobody listens, which gives the empty array.
            var handlers = typeof(LanguagePack).GetField(nameof(LanguagePack.OnLanguageChanged), BindingFlags.Instance | BindingFlags.NonPublic);
            return ((Delegate)handlers.GetValue(GlobalInternationalizationManager.Language))?.GetInvocationList() ?? new Delegate[0];
        }
    }
}
