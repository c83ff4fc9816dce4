/*
 * Lists rows of a table or view for the user to pick, filters them as the find box changes, and
 * reports the outcome through OKTag and DialogResult. On each show it queries select * from sBill
 * only if the caller left grdShow unbound. Otherwise it reapplies the visibility, width and header
 * of the caller's columns, which SetVisibleCore captured just before showing. Every change to
 * txtFindInfo rebuilds the RowFilter through BuildFilter. OK, Enter or a double-click confirms
 * only when there is a current row; Cancel and Esc always close with Cancel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Pub_Class;

namespace Pub_Control
{
    /// <summary>
    /// 基础资料帮助列表：列出 sBill（表或视图）的记录，按 txtFindInfo 过滤，选中后返回 OKTag = OK
    /// </summary>
    public class frmHlpInfo : Form
    {
        /// <summary>
        /// 窗口标题
        /// </summary>
        public string sTitle = "";
        /// <summary>
        /// 列出的表或视图名（调用方未给 grdShow 数据源时按它读取）
        /// </summary>
        public string sBill = "";
        /// <summary>
        /// 其他项目（保留）
        /// </summary>
        public string sOtherItem = "";
        /// <summary>
        /// 返回标志：确定为 OK，否则为 Cancel
        /// </summary>
        public ClsPub.Enum_OKTag OKTag = ClsPub.Enum_OKTag.Cancel;
        /// <summary>
        /// 查找内容：列表只显示任一文本列包含它的行
        /// </summary>
        public TextBox txtFindInfo;
        /// <summary>
        /// 帮助列表
        /// </summary>
        public DataGridView grdShow;

        private Label lblFind;
        private Button cmdOK;
        private Button cmdCancel;

        public frmHlpInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblFind = new Label();
            txtFindInfo = new TextBox();
            grdShow = new DataGridView();
            cmdOK = new Button();
            cmdCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)grdShow).BeginInit();
            SuspendLayout();

            lblFind.Text = "查找";
            lblFind.AutoSize = true;
            lblFind.Location = new Point(10, 14);
            txtFindInfo.Location = new Point(70, 10);
            txtFindInfo.Width = 260;
            txtFindInfo.TextChanged += (s, e) => Sub_Filter();

            cmdOK.Text = "确定";
            cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdOK.Location = new Point(520, 8);
            cmdOK.Click += (s, e) => Sub_OK();
            cmdCancel.Text = "取消";
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.Location = new Point(600, 8);
            cmdCancel.Click += (s, e) => Sub_Cancel();

            grdShow.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdShow.Location = new Point(8, 40);
            grdShow.Size = new Size(668, 372);
            grdShow.ReadOnly = true;
            grdShow.AllowUserToAddRows = false;
            grdShow.AllowUserToDeleteRows = false;
            grdShow.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdShow.MultiSelect = true;
            grdShow.RowHeadersWidth = 24;
            grdShow.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Sub_OK(); };

            ClientSize = new Size(684, 420);
            Controls.Add(lblFind);
            Controls.Add(txtFindInfo);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            Controls.Add(grdShow);
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            ShowInTaskbar = false;
            KeyPreview = true;
            ((System.ComponentModel.ISupportInitialize)grdShow).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Holds, for each column, the column object, DataPropertyName, Visible, Width and
        /// HeaderText at these indexes; Sub_RestoreColumns reads it and then drops it.
        /// </summary>
        private object[][] oColState;

        /// <summary>
        /// 显示前记下调用方设好的列（Mono 在显示时会重建自动生成的列）
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value)
            {
                oColState = new object[grdShow.Columns.Count][];
                for (int i = 0; i < oColState.Length; i++)
                {
                    DataGridViewColumn oCol = grdShow.Columns[i];
                    oColState[i] = new object[] { oCol, oCol.DataPropertyName, oCol.Visible, oCol.Width, oCol.HeaderText };
                }
            }
            base.SetVisibleCore(value);
        }

        /// <summary>
        /// 重建后的列按记下的可见、宽度、标题恢复
        /// </summary>
        private void Sub_RestoreColumns()
        {
            if (oColState == null) return;
            foreach (object[] oState in oColState)
            {
                string sName = (string)oState[1];
                if (sName == "" || !grdShow.Columns.Contains(sName)) continue;
                DataGridViewColumn oCol = grdShow.Columns[sName];
                // The same object means the column was not rebuilt, so its settings are already in
                // place.
                if (oCol == oState[0]) continue;
                oCol.Visible = (bool)oState[2];
                oCol.Width = (int)oState[3];
                oCol.HeaderText = (string)oState[4];
            }
            oColState = null;
        }

        /// <summary>
        /// 显示时：调用方未给数据源则读取 sBill，再按查找内容过滤
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || IsDisposed) return;
            // Reset on every show so that an OK from an earlier use of this form does not carry
            // over.
            OKTag = ClsPub.Enum_OKTag.Cancel;
            if (sTitle != "") Text = sTitle;
            grdShow.ResumeLayout();
            // Once loaded, the DataSource stays bound, so later shows of the same form skip the
            // query and restore columns instead.
            if (grdShow.DataSource == null && sBill.Trim() != "")
            {
                try
                {
                    DataSet oDs = new SQLHelper.ClsCN().RunProcReturn("select * from " + sBill, sBill);
                    grdShow.DataSource = oDs.Tables[0].DefaultView;
                    // With a single column nothing is hidden, so the list never ends up blank.
                    if (grdShow.Columns.Count > 1) grdShow.Columns[0].Visible = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("读取列表失败！" + ex.Message, "提示");
                }
            }
            else
            {
                Sub_RestoreColumns();
            }
            Sub_Filter();
            grdShow.Focus();
        }

        /// <summary>
        /// 按查找内容过滤列表
        /// </summary>
        private void Sub_Filter()
        {
            DataView oView = grdShow.DataSource as DataView;
            if (oView == null && grdShow.DataSource is DataTable) oView = ((DataTable)grdShow.DataSource).DefaultView;
            if (oView == null) return;
            oView.RowFilter = BuildFilter(oView.Table, txtFindInfo.Text);
        }

        /// <summary>
        /// 组成过滤串：任一文本列包含 sFind
        /// </summary>
        private static string BuildFilter(DataTable oTable, string sFind)
        {
            if (oTable == null || sFind == null || sFind.Trim() == "") return "";
            StringBuilder sPattern = new StringBuilder();
            foreach (char c in sFind.Trim())
            {
                // Characters special to DataView LIKE are bracketed and a quote is doubled; for
                // example 50% becomes 50[%], giving like '%50[%]%'.
                if (c == '*' || c == '%' || c == '[' || c == ']') sPattern.Append('[').Append(c).Append(']');
                else if (c == '\'') sPattern.Append("''");
                else sPattern.Append(c);
            }
            StringBuilder sFilter = new StringBuilder();
            foreach (DataColumn oCol in oTable.Columns)
            {
                // Non-text columns are not searched; a table with no string column gets an empty
                // filter and shows every row.
                if (oCol.DataType != typeof(string)) continue;
                if (sFilter.Length > 0) sFilter.Append(" or ");
                sFilter.Append("[").Append(oCol.ColumnName.Replace("]", "\\]")).Append("] like '%").Append(sPattern).Append("%'");
            }
            return sFilter.ToString();
        }

        /// <summary>
        /// 回车确定，Esc 取消
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter confirms even while typing in the find box, because the key is taken here
            // before the focused control sees it.
            if (keyData == Keys.Enter) { Sub_OK(); return true; }
            if (keyData == Keys.Escape) { Sub_Cancel(); return true; }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Sub_OK()
        {
            // When the filter hides every row there is no current row, so OK leaves the form open.
            if (grdShow.CurrentRow == null) return;
            OKTag = ClsPub.Enum_OKTag.OK;
            DialogResult = DialogResult.OK;
        }

        private void Sub_Cancel()
        {
            OKTag = ClsPub.Enum_OKTag.Cancel;
            DialogResult = DialogResult.Cancel;
        }
    }
}
