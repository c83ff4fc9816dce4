/*
 * A base window for building bill query conditions in a six-column grid. Function keys pressed on
 * the grid reach the virtual Sub_GridKeyView by two routes. When no cell is being edited, they
 * come through the grid's own KeyDown. During editing, they come through a handler attached to the
 * editing control. Both routes meet in Sub_KeyView. Sub_KeyView filters for F1–F24, passes the
 * current row, column and editor to the override, and turns any exception into a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pub_Control
{
    /// <summary>
    /// 单据查询条件窗体基类：grdCondition 每行一个条件（逻辑、左括号、字段名称、比较符、比较值、右括号），
    /// 在条件格上按功能键（含编辑状态下）调用 Sub_GridKeyView，子类据此打开 F7 帮助填值
    /// </summary>
    public class frmBillQueryCondition_Base : Form
    {
        /// <summary>
        /// 条件表格：第 2 列为字段名称，第 4 列为比较值
        /// </summary>
        public DataGridView grdCondition;

        private Button cmdOK;
        private Button cmdCancel;

        public frmBillQueryCondition_Base()
        {
            grdCondition = new DataGridView();
            cmdOK = new Button();
            cmdCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)grdCondition).BeginInit();
            SuspendLayout();

            // sCols and iWidths are parallel arrays and must stay the same length. Their order
            // fixes the column indexes that overrides receive as sCol, so 字段名称 is 2 and 比较值 is 4.
            string[] sCols = { "逻辑", "左括号", "字段名称", "比较符", "比较值", "右括号" };
            int[] iWidths = { 50, 50, 150, 70, 200, 50 };
            for (int i = 0; i < sCols.Length; i++)
            {
                DataGridViewTextBoxColumn oCol = new DataGridViewTextBoxColumn();
                oCol.Name = sCols[i];
                oCol.HeaderText = sCols[i];
                oCol.Width = iWidths[i];
                oCol.SortMode = DataGridViewColumnSortMode.NotSortable;
                grdCondition.Columns.Add(oCol);
            }
            grdCondition.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdCondition.Location = new Point(8, 8);
            grdCondition.Size = new Size(620, 330);
            grdCondition.RowHeadersWidth = 24;
            // The grid handler covers keys outside edit mode, and the editing-control handler
            // below covers keys while a cell is being edited.
            grdCondition.KeyDown += grdCondition_KeyDown;
            grdCondition.EditingControlShowing += grdCondition_EditingControlShowing;

            cmdOK.Text = "确定";
            cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdOK.Location = new Point(640, 8);
            // The DialogResult values let the buttons end a ShowDialog call with OK or Cancel
            // without click handlers, and CancelButton also maps Esc to Cancel.
            cmdOK.DialogResult = DialogResult.OK;
            cmdCancel.Text = "取消";
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.Location = new Point(640, 40);
            cmdCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(720, 346);
            Controls.Add(grdCondition);
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            CancelButton = cmdCancel;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "过滤条件";
            ((System.ComponentModel.ISupportInitialize)grdCondition).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// 条件格功能键（F1–F24）处理，由子类实现（如 F7 打开帮助列表并填入比较值）
        /// </summary>
        /// <param name="sKeyCode">按键码（F6 = 117，F7 = 118）</param>
        /// <param name="sRow">当前行</param>
        /// <param name="sCol">当前列</param>
        /// <param name="grdCondition">条件表格</param>
        /// <param name="oEdit">当前编辑控件，未在编辑时为一个临时控件</param>
        public virtual void Sub_GridKeyView(int sKeyCode, int sRow, int sCol, DataGridView grdCondition, DataGridViewTextBoxEditingControl oEdit)
        {
        }

        private void Sub_KeyView(Keys oKey, DataGridViewTextBoxEditingControl oEdit)
        {
            DataGridViewCell oCell = grdCondition.CurrentCell;
            // Keys.F1 through Keys.F24 are consecutive values (112–135), so only function keys
            // pass: F7 (118) does, Enter (13) does not. With no current cell, nothing runs.
            if (oCell == null || oKey < Keys.F1 || oKey > Keys.F24) return;
            try
            {
                // Overrides always receive a non-null editor. Exceptions they throw are shown with
                // MessageBox instead of escaping the key event.
                Sub_GridKeyView((int)oKey, oCell.RowIndex, oCell.ColumnIndex, grdCondition, oEdit ?? new DataGridViewTextBoxEditingControl());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示");
            }
        }

        private void grdCondition_KeyDown(object sender, KeyEventArgs e)
        {
            // While a cell is being edited, only oEdit_KeyDown forwards keys, which keeps one key
            // press from reaching Sub_GridKeyView twice.
            if (grdCondition.IsCurrentCellInEditMode) return;
            Sub_KeyView(e.KeyCode, null);
        }

        private void grdCondition_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // DataGridView reuses one editing control across cells. Removing the handler before
            // adding keeps exactly one subscription; otherwise each edit would add another and a
            // single key press would call Sub_GridKeyView repeatedly.
            e.Control.KeyDown -= oEdit_KeyDown;
            e.Control.KeyDown += oEdit_KeyDown;
        }

        private void oEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // The as-cast yields null for an editor that is not a text box. In that case
            // Sub_KeyView creates a new text box editing control for the call.
            Sub_KeyView(e.KeyCode, sender as DataGridViewTextBoxEditingControl);
        }
    }
}
