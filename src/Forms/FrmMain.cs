using Garretor.Dispenser.UI.UserControls.ProcessDatas;
using Garretor.Dispenser.UI.UserControls.ProcessReports;
using Garretor.Internationalization;
using Garretor.Windows.Themes;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garretor.Dispenser.UI.Forms
{
    /// <summary>
    /// The main window: the process data and UPH report tabs, and the total and batch counters.
    /// </summary>
    public class FrmMain : ThemeForm
    {
        private readonly TabPage tabProcessData = new TabPage();
        private readonly TabPage tabUPHReport = new TabPage();
        private readonly Label labelTotalCount = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        private readonly Label labelBatchCount = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };

        public FrmMain()
        {
            ClientSize = new Size(980, 720);
            tabProcessData.Controls.Add(new UcProcessData { Dock = DockStyle.Fill });
            tabUPHReport.Controls.Add(new UcUPHReport { Dock = DockStyle.Fill });
            var tabMain = new TabControl { Dock = DockStyle.Fill };
            tabMain.TabPages.AddRange(new[] { tabProcessData, tabUPHReport });

            var flpCounters = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            flpCounters.Controls.AddRange(new Control[]
            {
                labelTotalCount, new UcProcessTotalCount { ReadOnly = true },
                labelBatchCount, new UcProcessBatchCount { ReadOnly = true }
            });
            Controls.Add(tabMain);
            Controls.Add(flpCounters);

            SetView();
            GlobalInternationalizationManager.Language.OnLanguageChanged += (sender, e) => Invoke(new Action(SetView));
        }

        private void SetView()
        {
            Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(FrmMain), "Title");
            tabProcessData.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(FrmMain), nameof(tabProcessData));
            tabUPHReport.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(FrmMain), nameof(tabUPHReport));
            labelTotalCount.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(FrmMain), nameof(labelTotalCount));
            labelBatchCount.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(FrmMain), nameof(labelBatchCount));
        }
    }
}
