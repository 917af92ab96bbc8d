using Garretor.Dispenser.Entities.Pages;
using Garretor.Internationalization;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Garretor.Dispenser.UI.UserControls.Pages
{
    /// <summary>
    /// The pager: first, previous, next and last page, and the page and total counts. A button
    /// changes the page index of <see cref="PageModel"/> and awaits the load function.
    /// </summary>
    public class UcPage : UserControl
    {
        private readonly Func<Task> _load;
        private readonly Button BtnFirst = new Button { AutoSize = true, Enabled = false };
        private readonly Button BtnPrevious = new Button { AutoSize = true, Enabled = false };
        private readonly Button BtnNext = new Button { AutoSize = true, Enabled = false };
        private readonly Button BtnLast = new Button { AutoSize = true, Enabled = false };
        private readonly Label LblPageInfo = new Label { AutoSize = true, Padding = new Padding(0, 8, 0, 0) };

        public UcPage(Func<Task> load)
        {
            _load = load;
            var flpPage = new FlowLayoutPanel { Dock = DockStyle.Fill };
            flpPage.Controls.AddRange(new Control[] { BtnFirst, BtnPrevious, BtnNext, BtnLast, LblPageInfo });
            Controls.Add(flpPage);

            BtnFirst.Click += async (sender, e) => await LoadPageAsync(1);
            BtnPrevious.Click += async (sender, e) => await LoadPageAsync(PageModel.PageIndex - 1);
            BtnNext.Click += async (sender, e) => await LoadPageAsync(PageModel.PageIndex + 1);
            BtnLast.Click += async (sender, e) => await LoadPageAsync(PageCount);

            SetView();
            GlobalInternationalizationManager.Language.OnLanguageChanged += (sender, e) =>
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(new Action(SetView));
                }
            };
        }

        public PageModel PageModel { get; } = new PageModel();

        private int PageCount => Math.Max(1, (int)Math.Ceiling(PageModel.DataTotalCount / (double)PageModel.PageSize));

        private async Task LoadPageAsync(int pageIndex)
        {
            PageModel.PageIndex = pageIndex;
            await _load();
        }

        /// <summary>
        /// Shows the page text and enables only the buttons that lead to an existing page; may be
        /// called from any thread.
        /// </summary>
        public Task SetButtonEnable()
        {
            var done = new TaskCompletionSource<bool>();
            BeginInvoke(new Action(() =>
            {
                SetView();
                BtnFirst.Enabled = BtnPrevious.Enabled = PageModel.PageIndex > 1;
                BtnNext.Enabled = BtnLast.Enabled = PageModel.PageIndex < PageCount;
                done.SetResult(true);
            }));
            return done.Task;
        }

        private void SetView()
        {
            BtnFirst.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcPage), nameof(BtnFirst));
            BtnPrevious.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcPage), nameof(BtnPrevious));
            BtnNext.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcPage), nameof(BtnNext));
            BtnLast.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcPage), nameof(BtnLast));
            LblPageInfo.Text = string.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", nameof(UcPage), "PageInfo"),
                PageModel.PageIndex, PageCount, PageModel.DataTotalCount);
        }
    }
}
