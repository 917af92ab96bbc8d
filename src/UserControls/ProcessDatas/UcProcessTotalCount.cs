/*
 * Shows the combined OK and NG count from the process UPH manager in a text box and lets the user
 * clear it. When the handle is created outside design mode, the box fetches the manager,
 * subscribes to its refresh event and shows the current sum. Each refresh event posts the new sum
 * back to the control's thread. A double-click asks for confirmation before awaiting the manager's
 * clear and confirming it.
 */
using System;
using System.Windows.Forms;

using Garretor.Dispenser.Managers.ProcessUPHs;
using Garretor.Windows.Themes;
using Garretor.Internationalization;



namespace Garretor.Dispenser.UI.UserControls.ProcessDatas
{
    public class UcProcessTotalCount : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Stays null in design mode and until the handle exists, which is why the other members
        /// check it before use.
        /// </summary>
        private IProcessUPHManager _processUPHManager;
        private System.ComponentModel.IContainer components = null;

        public UcProcessTotalCount()
        {
            InitializeComponent();
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            if (!DesignMode)
            {
                // Looked up here rather than in the constructor so the designer never touches the
                // manager; the handler is removed again when the handle is destroyed.
                _processUPHManager = GlobalManager.Instance.GetManager<IProcessUPHManager>("ProcessUPHManager");
                _processUPHManager.OnProcessUPHRefresh += this._processUPHManager_OnProcessUPHRefresh;
                // Shows the sum of both counts, so 12 OK and 3 NG display as 15.
                this.Text = (_processUPHManager.ProcessUPH_OK + _processUPHManager.ProcessUPH_NG).ToString();
            }

        }


        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The manager outlives this box, so it must not keep calling into a destroyed one.
            if (_processUPHManager != null)
            {
                _processUPHManager.OnProcessUPHRefresh -= this._processUPHManager_OnProcessUPHRefresh;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override async void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            if (!DesignMode)
            {
                DialogResult dialogResult = new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "UcProcessTotalCount", "ClearMessage"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "UcProcessTotalCount", "ClearTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    // Without a manager, answering Yes does nothing and no result box appears.
                    if (_processUPHManager != null)
                    {

                        await _processUPHManager.ProcessUPHsClear();
                        new ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.processdatas", "UcProcessTotalCount", "ClearResult"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            // On the Yes path this runs only after the clear finishes, because the async void
            // method returns to its caller at the await.
            base.OnMouseDoubleClick(e);
        }
        private void _processUPHManager_OnProcessUPHRefresh(object sender, Tuple<int, int> e)
        {
            // BeginInvoke posts the update to the thread that owns the handle, so the event may be
            // raised from any thread.
            this.BeginInvoke(() => this.Text = (e.Item1 + e.Item2).ToString());
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
