/*
 * Provides a bill query form whose condition grid can fill its value column from lookup pickers. A
 * key event in the value column reaches Sub_GridKeyView. The text in the row's name column decides
 * which lookup view opens. A confirmed pick writes that record's trimmed code or name into the
 * value cell, and the cell text is then copied back into the open editor. Apart from designer
 * layout, the form adds nothing else to the base condition form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    public class frm_S_BillQueryCondition_New : Pub_Control.frm_S_BillQueryCondition_Base
    {
        /// <summary>
        /// This stays null because InitializeComponent adds no components, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Font-based scaling and client size are set between SuspendLayout and
        /// ResumeLayout(false), so layout is not recalculated after each property.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(736, 346);
            this.Name = "frm_S_BillQueryCondition_New";
            this.Text = "frm_S_BillQueryCondition_New";
            this.ResumeLayout(false);
        }

        public frm_S_BillQueryCondition_New()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles a key pressed while a condition cell is being edited. sRow and sCol locate the
        /// cell in grdCondition, and oEdit is the text editor open on it.
        /// </summary>
        public override void Sub_GridKeyView(int sKeyCode, int sRow, int sCol, DataGridView grdCondition, DataGridViewTextBoxEditingControl oEdit)
        {
            // All ten lookup views are created on every call, though at most one is used. A view's
            // oModel (omodel for materials) is read only after its RefreshView returns true.
            DAL.ClsK3_Department_View oDepView = new DAL.ClsK3_Department_View();
            DAL.ClsK3_Customer_View oCusView = new DAL.ClsK3_Customer_View();
            DAL.ClsK3_Currency_View ocurrView = new DAL.ClsK3_Currency_View();
            DAL.ClsK3_Employee_View oEmpView = new DAL.ClsK3_Employee_View();
            DAL.ClsK3_Material_View oMatView = new DAL.ClsK3_Material_View();
            DAL.ClsK3_Unit_View oUnitView = new DAL.ClsK3_Unit_View();
            DAL.ClsGy_Group_View oGroupView = new DAL.ClsGy_Group_View();
            DAL.ClsGy_Process_View oProView = new DAL.ClsGy_Process_View();
            DAL.ClsK3_Supplier_View oSupView = new DAL.ClsK3_Supplier_View();
            DAL.ClsK3_Warehouse_View oWarehouseView = new DAL.ClsK3_Warehouse_View();

            // Column 2 holds the condition's field name and column 4 its value. These indexes must
            // match the grid's column order.
            int Col_Name = 2;
            int Col_Value = 4;

            // Keys pressed in any other column, including the name column, are ignored.
            if (sCol != Col_Value) return;

            // Only key codes 118 and 117 are handled, and any other code leaves the grid and
            // editor unchanged.
            switch (sKeyCode)
            {
                case 118:
                    // The field name picks the lookup. Names ending in 代码 get the chosen record's
                    // HNumber, and the others get its HName, both trimmed. For example, a row
                    // named 发货仓库 receives the warehouse name, while 发货仓库代码 receives its code. A
                    // name not listed runs no lookup.
                    switch (ClsPub.isStrNull(grdCondition.Rows[sRow].Cells[Col_Name].Value))
                    {
                        case "仓库代码":
                        case "收料仓库代码":
                        case "发料仓库代码":
                        case "发货仓库代码":
                        case "调入仓库代码":
                        case "调出仓库代码":
                            if (oWarehouseView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oWarehouseView.oModel.HNumber.Trim(); }
                            break;
                        case "仓库":
                        case "收料仓库":
                        case "发料仓库":
                        case "发货仓库":
                        case "调入仓库":
                        case "调出仓库":
                            if (oWarehouseView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oWarehouseView.oModel.HName.Trim(); }
                            break;
                        // Production-workshop fields share the department lookup with department
                        // fields.
                        case "部门":
                        case "部门名称":
                        case "生产车间名称":
                            if (oDepView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oDepView.oModel.HName.Trim(); }
                            break;
                        case "部门代码":
                        case "生产车间代码":
                            if (oDepView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oDepView.oModel.HNumber.Trim(); }
                            break;
                        case "工序":
                        case "工序名称":
                            if (oProView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oProView.oModel.HName.Trim(); }
                            break;
                        case "工序代码":
                            if (oProView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oProView.oModel.HNumber.Trim(); }
                            break;
                        case "班组":
                        case "班组名称":
                            if (oGroupView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oGroupView.oModel.HName.Trim(); }
                            break;
                        case "班组代码":
                            if (oGroupView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oGroupView.oModel.HNumber.Trim(); }
                            break;
                        case "供应商":
                        case "供应商名称":
                            if (oSupView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oSupView.oModel.HName.Trim(); }
                            break;
                        case "供应商代码":
                            if (oSupView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oSupView.oModel.HNumber.Trim(); }
                            break;
                        case "客户":
                        case "客户名称":
                            if (oCusView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oCusView.oModel.HName.Trim(); }
                            break;
                        case "客户代码":
                            if (oCusView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oCusView.oModel.HNumber.Trim(); }
                            break;
                        case "币别":
                        case "币别名称":
                        case "货币":
                            if (ocurrView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = ocurrView.oModel.HName.Trim(); }
                            break;
                        case "币别代码":
                        case "货币代码":
                            if (ocurrView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = ocurrView.oModel.HNumber.Trim(); }
                            break;
                        // Many staff roles, such as salesman, supervisor, keeper, inspector and
                        // handler, all use the employee lookup.
                        case "业务员":
                        case "业务员名称":
                        case "职员":
                        case "职员名称":
                        case "主管":
                        case "负责人":
                        case "保管员":
                        case "验收员":
                        case "领料员":
                        case "经办人":
                        case "操作员名称":
                        case "主管名称":
                            if (oEmpView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oEmpView.oModel.HName.Trim(); }
                            break;
                        case "业务员代码":
                        case "主管代码":
                        case "负责人代码":
                        case "保管员代码":
                        case "验收员代码":
                        case "领料员代码":
                        case "经办人代码":
                        case "操作员代码":
                        case "职员代码":
                            if (oEmpView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oEmpView.oModel.HNumber.Trim(); }
                            break;
                        // The material view exposes its record as omodel, not oModel like the
                        // other views.
                        case "物料名称":
                        case "主件物料名称":
                            if (oMatView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oMatView.omodel.HName.Trim(); }
                            break;
                        case "物料代码":
                        case "主件物料代码":
                            if (oMatView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oMatView.omodel.HNumber.Trim(); }
                            break;
                        case "计量单位":
                        case "计量单位名称":
                        case "主件计量单位名称":
                            if (oUnitView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oUnitView.oModel.HName.Trim(); }
                            break;
                        case "计量单位代码":
                        case "主件计量单位代码":
                            if (oUnitView.RefreshView()) { grdCondition.Rows[sRow].Cells[Col_Value].Value = oUnitView.oModel.HNumber.Trim(); }
                            break;
                    }

                    // This runs after every 118 key press, even when no lookup ran or RefreshView
                    // returned false. The editor text is then reset to whatever the value cell
                    // holds, so the editor and the cell show the same text.
                    oEdit.Text = ClsPub.isStrNull(grdCondition.Rows[sRow].Cells[Col_Value].Value);
                    break;
                // Key code 117 only shows a notice box titled 提示 and changes nothing in the grid.
                case 117:
                    MessageBox.Show("此功能尚未开放！", "提示");
                    break;
            }
        }
    }
}
