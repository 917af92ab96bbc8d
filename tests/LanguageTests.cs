using Garretor.Dispenser.UI.UserControls.ProcessDatas;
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
            var handlers = typeof(LanguagePack).GetField(nameof(LanguagePack.OnLanguageChanged), BindingFlags.Instance | BindingFlags.NonPublic);
            TestApp.WaitUntil(() => ((Delegate)handlers.GetValue(GlobalInternationalizationManager.Language)).GetInvocationList().Any(d => d.Target == screen),
                "the loaded screen listening to the language");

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
    }
}
