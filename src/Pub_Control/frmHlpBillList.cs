/*
 * Lists the rows of the view in ViewName, narrowed and ordered by the tSQL suffix, so the user can
 * pick one or more, and reloads them each time the form is shown. OK, Enter or a double-click on a
 * data row closes with DialogResult.OK and leaves the selected grid rows for the caller, who can
 * find columns with Fun_GetCol; any other close clears the selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Pub_Control
{
    /// <summary>
    /// 源单选择列表：显示 select * from ViewName + tSQL，确定时保留选中行，取消时清空选择
    /// </summary>
    public class frmHlpBillList : Form
    {
        /// <summary>
        /// 主键列名（保留）
        /// </summary>
        public string sPrimaryCol = "";
        /// <summary>
        /// 条件及排序部分，如 " where … order by …"，可为空
        /// </summary>
        public string tSQL = "";
        /// <summary>
        /// 源单视图名
        /// </summary>
        public string ViewName = "";
        /// <summary>
        /// 列表标题
        /// </summary>
        public Label lblCaption;
        /// <summary>
        /// 源单列表
        /// </summary>
        public DataGridView grdMain;

        private Button cmdOK;
        private Button cmdCancel;

        public frmHlpBillList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblCaption = new Label();
            grdMain = new DataGridView();
            cmdOK = new Button();
            cmdCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)grdMain).BeginInit();
            SuspendLayout();

            lblCaption.AutoSize = true;
            lblCaption.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            lblCaption.Location = new Point(10, 10);

            cmdOK.Text = "确定";
            cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdOK.Location = new Point(620, 8);
            cmdOK.DialogResult = DialogResult.OK;
            cmdCancel.Text = "取消";
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.Location = new Point(700, 8);
            cmdCancel.DialogResult = DialogResult.Cancel;

            grdMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdMain.Location = new Point(8, 40);
            grdMain.Size = new Size(768, 412);
            grdMain.ReadOnly = true;
            grdMain.AllowUserToAddRows = false;
            grdMain.AllowUserToDeleteRows = false;
            grdMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdMain.MultiSelect = true;
            grdMain.RowHeadersWidth = 24;
            grdMain.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DialogResult = DialogResult.OK; };

            ClientSize = new Size(784, 460);
            Controls.Add(lblCaption);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            Controls.Add(grdMain);
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)grdMain).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// 每次显示时重新读取源单列表（ViewName 为空时保留现有内容）
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || IsDisposed || ViewName.Trim() == "") return;
            // Unbinding first means a failed query leaves an empty grid rather than the previous
            // list.
            grdMain.DataSource = null;
            try
            {
                DataSet oDs = new SQLHelper.ClsCN().RunProcReturn("select * from " + ViewName + " " + tSQL, ViewName);
                grdMain.DataSource = oDs.Tables[0].DefaultView;
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取源单列表失败！" + ex.Message, "提示");
            }
            grdMain.Focus();
        }

        /// <summary>
        /// 非确定关闭时清空选择
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // A close that another handler cancelled keeps the selection, since the form stays
            // open.
            if (!e.Cancel && DialogResult != DialogResult.OK) grdMain.ClearSelection();
        }

        /// <summary>
        /// 按列名取 grdMain 的列序号（不分大小写），没有返回 -1
        /// </summary>
        public int Fun_GetCol(string sColName)
        {
            foreach (DataGridViewColumn oCol in grdMain.Columns)
            {
                if (string.Equals(oCol.Name, sColName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(oCol.DataPropertyName, sColName, StringComparison.OrdinalIgnoreCase))
                    return oCol.Index;
            }
            return -1;
        }
    }
}
