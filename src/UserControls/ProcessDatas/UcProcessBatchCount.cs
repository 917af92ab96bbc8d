/*
 * Shows the current batch count as the sum of two counts held by the process UPH manager. Once its
 * window handle exists outside the designer, the box fetches the manager, shows the current total
 * and subscribes to refresh events, which rewrite the text on the UI thread. The subscription is
 * removed when the handle is destroyed. Double-clicking asks for confirmation, awaits the
 * manager's clear and then reports that it finished.
 */
using Garretor.Dispenser.Managers.ProcessUPHs;
using Garretor.Internationalization;
using Garretor.Windows.Themes;
using System;

namespace Garretor.Dispenser.UI.UserControls.ProcessDatas
{
    /// <summary>
    /// 产品(批次)数量
    /// </summary>
    public partial class UcProcessBatchCount : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Set only in CreateHandle at runtime, so it stays null in the designer and until a handle
        /// exists.
        /// </summary>
        private IProcessUPHManager _processUPHManager;

        public UcProcessBatchCount()
        {
            InitializeComponent();
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();

            if (!this.DesignMode)
            {
                // Resolved only at runtime, not in the designer, so the designer never needs the
                // global manager; the handler is removed again when the handle is destroyed.
                _processUPHManager = GlobalManager.Instance.GetManager<IProcessUPHManager>("ProcessUPHManager");

                _processUPHManager.OnBatchUPHRefresh += _processUPHManager_OnBatchUPHRefresh;

                // The event only reports later changes, so the current total is shown here, for
                // example 120 OK plus 3 NG displays 123.
                this.Text = $"{_processUPHManager.BatchUPH_OK + _processUPHManager.BatchUPH_NG}";
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The manager outlives this box, so it must not keep calling into a destroyed one.
            if (_processUPHManager is not null)
            {
                _processUPHManager.OnBatchUPHRefresh -= _processUPHManager_OnBatchUPHRefresh;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override async void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            if (!this.DesignMode)
            {
                var actionResult = new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "UcProcessBatchCount", "ClearMessage"),
                                GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "UcProcessBatchCount", "ClearTitle"),
                                System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Question);

                if (actionResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // A double-click before any runtime handle exists finds no manager, and then
                    // the clear and the result box are skipped.
                    if (_processUPHManager is not null)
                    {
                        await _processUPHManager.BatchUPHsClear();

                        _ = new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "UcProcessBatchCount", "ClearResult"),
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                             System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
            }
            // Because this follows the await, MouseDoubleClick subscribers run only after the
            // dialogs and the clear finish.
            base.OnMouseDoubleClick(e);
        }

        private void _processUPHManager_OnBatchUPHRefresh(object? sender, Tuple<int, int> e)
        {
            // BeginInvoke moves the text update onto the UI thread without making the manager
            // wait, and it sums the pair the same way as CreateHandle.
            this.BeginInvoke(() => this.Text = $"{e.Item1 + e.Item2}");
        }
    }
}
