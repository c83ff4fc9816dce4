/*
 * Fills in the condition grid of a bill query form from master-data pickers. When key code 118 is
 * handled in the value column (index 4), it reads the field label in column 2 of that row, opens
 * the matching lookup and writes the chosen record's name or number into the value cell. It then
 * copies that cell into the active editing control. Key code 117 only shows a message, and every
 * other key or column does nothing. Each call creates a fresh view object for every master-data
 * type, and each view's RefreshView result decides whether its selected model is read.
 */
using System;
using System.Windows.Forms;

using DBUtility;
using Model;
using SQLHelper;
using Pub_Control;

namespace DAL
{
    public partial class frmBillQueryCondition_New : Pub_Control.frmBillQueryCondition_Base
    {
        /// <summary>
        /// InitializeComponent comes from the designer partial, which creates the column objects
        /// and sets the form's client size.
        /// </summary>
        public frmBillQueryCondition_New()
        {
            InitializeComponent();
        }
    
        /// <summary>
        /// Called with the key code, the current row and column, the condition grid and its editing
        /// control. It returns at once unless sCol is the value column. A null label cell in column
        /// iS1 throws when ToString is called on it.
        /// </summary>
        public override void  Sub_GridKeyView(int sKeyCode, int sRow, int sCol, DataGridView grdCondition, DataGridViewTextBoxEditingControl oEdit)
        {
            // All ten view objects are built on every call, whichever key or column triggered it,
            // including calls that return at the check just below.
            ClsIF_Department_View IF_Department_View = new ClsIF_Department_View();
            ClsIF_Customer_View IF_Customer_View = new ClsIF_Customer_View();
            ClsK3_Currency_View K3_Currency_View = new ClsK3_Currency_View();
            ClsIF_Employee_View IF_Employee_View = new ClsIF_Employee_View();
            ClsIF_Material_View IF_Material_View = new ClsIF_Material_View();
            ClsIF_Unit_View IF_Unit_View = new ClsIF_Unit_View();
            ClsIF_Group_View IF_Group_View = new ClsIF_Group_View();
            ClsIF_Process_View IF_Process_View = new ClsIF_Process_View();
            ClsK3_Supplier_View K3_Supplier_View = new ClsK3_Supplier_View();
            ClsIF_Warehouse_View IF_Warehouse_View = new ClsIF_Warehouse_View();
            // iS1 is the label column and iS2 the value column. The same iS2 serves both as the
            // guard and as the cell that lookups write into.
            int iS1 = 2;
            int iS2 = 4;

            if (sCol != iS2) return;

            switch (sKeyCode)
            {
                // Key code 117 shows a "not yet open" message and changes no cell and no editor
                // text.
                case 117:
                    MessageBox.Show("此功能尚未开放！", "提示");
                    break;
                case 118:
                    switch (grdCondition.Rows[sRow].Cells[iS1].Value.ToString())
                    {
                        // Among the listed labels, those ending in 代码 receive the chosen record's
                        // HNumber and the others its HName. The same split holds for departments,
                        // processes, groups, suppliers, customers, currencies, employees,
                        // materials and units.
                        case "仓库代码":
                        case "收料仓库代码":
                        case "发料仓库代码":
                        case "发货仓库代码":
                        case "调入仓库代码":
                        case "调出仓库代码":
                            // A true result from RefreshView is the only sign that a record was
                            // chosen. On false the cell keeps its previous value.
                            if (IF_Warehouse_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Warehouse_View.oModel.HNumber.Trim();
                            }
                            break;
                        case "仓库":
                        case "收料仓库":
                        case "发料仓库":
                        case "发货仓库":
                        case "调入仓库":
                        case "调出仓库":
                            if (IF_Warehouse_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Warehouse_View.oModel.HName.Trim();
                            }
                            break;
                        case "部门":
                        case "部门名称":
                        case "生产车间名称":
                            if (IF_Department_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Department_View.oModel.HName.Trim();
                            }
                            break;
                        case "部门代码":
                        case "生产车间代码":
                            if (IF_Department_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Department_View.oModel.HNumber.Trim();
                            }
                            break;
                        case "工序":
                        case "工序名称":
                            if (IF_Process_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Process_View.oModel.HName.Trim();
                            }
                            break;
                        case "工序代码":
                            if (IF_Process_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Process_View.oModel.HNumber.Trim();
                            }
                            break;
                        case "班组":
                        case "班组名称":
                            if (IF_Group_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Group_View.oModel.HName.Trim();
                            }
                            break;
                        case "班组代码":
                            if (IF_Group_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Group_View.oModel.HNumber.Trim();
                            }
                            break;
                        case "供应商":
                        case "供应商名称":
                            if (K3_Supplier_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = K3_Supplier_View.oModel.HName.Trim();
                            }
                            break;
                        case "供应商代码":
                            if (K3_Supplier_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = K3_Supplier_View.oModel.HNumber.Trim();
                            }
                            break;
                        case "客户":
                        case "客户名称":
                            if (IF_Customer_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Customer_View.oModel.HName.Trim();
                            }
                            break;
                        case "客户代码":
                            if (IF_Customer_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Customer_View.oModel.HNumber.Trim();
                            }
                            break;
                        case "币别":
                        case "币别名称":
                        case "货币":
                            if (K3_Currency_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = K3_Currency_View.oModel.HName.Trim();
                            }
                            break;
                        case "币别代码":
                        case "货币代码":
                            if (K3_Currency_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = K3_Currency_View.oModel.HNumber.Trim();
                            }
                            break;
                        // These twelve person labels all open the same employee lookup and write
                        // its HName. The nine 代码 labels in the next group write HNumber from that
                        // same lookup.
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
                            if (IF_Employee_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Employee_View.oModel.HName.Trim();
                            }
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
                            if (IF_Employee_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Employee_View.oModel.HNumber.Trim();
                            }
                            break;
                        // The material view exposes omodel in lower case rather than oModel, and
                        // its values go through ToString() before Trim().
                        case "物料名称":
                        case "主件物料名称":
                            if (IF_Material_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Material_View.omodel.HName.ToString().Trim();
                            }
                            break;
                        case "物料代码":
                        case "主件物料代码":
                            if (IF_Material_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Material_View.omodel.HNumber.ToString().Trim();
                            }
                            break;
                        case "计量单位":
                        case "计量单位名称":
                        case "主件计量单位名称":
                            if (IF_Unit_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Unit_View.oModel.HName.Trim();
                            }
                            break;
                        case "计量单位代码":
                        case "主件计量单位代码":
                            if (IF_Unit_View.RefreshView())
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value = IF_Unit_View.oModel.HNumber.Trim();
                            }
                            break;
                        case "日期":
                        case "单据日期":
                            // The date picker is shown modally, and isSelected decides after it
                            // closes whether the cell is written. The start date is written first
                            // and then replaced by the end date, so the cell ends holding
                            // SelectionEnd as a current-culture short date string.
                            FrmSelectDate selectDateForm =new FrmSelectDate();
                            selectDateForm.ShowDialog();
                            if (selectDateForm.isSelected)
                            {
                                grdCondition.Rows[sRow].Cells[iS2].Value =selectDateForm.MC1.SelectionStart.ToShortDateString();
                                grdCondition.Rows[sRow].Cells[iS2].Value = selectDateForm.MC1.SelectionEnd.ToShortDateString();
                            }
                            break;
                        // Labels not listed above leave the cell untouched, but the editor text is
                        // still refreshed below.
                        default:
                            break;
                    }
                    // Runs after every 118 lookup, including cancelled or unmatched ones. When an
                    // edit is committed the grid takes its value from the editing control, so
                    // copying the cell into oEdit keeps the looked-up value from being overwritten
                    // by stale editor text.
                    oEdit.Text = Pub_Class.ClsPub.isStrNull(grdCondition.Rows[sRow].Cells[iS2].Value);
                    break;
            }
        }

    }
}
