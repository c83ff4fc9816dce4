/*
 * Adds a modal pick list on top of the base maintenance. RefreshView runs SQLName, SQLWhere and
 * SQLOrder as one statement, shows the rows in frmHlpInfo and stores the picked ID, code and name
 * in oModel. It then reloads the full record by ID into the subclass model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// 基础资料查询基类：SQLName 为帮助列表的查询语句，首列为内码
    /// </summary>
    public class ClsGy_Base_View : ClsGy_Base_Ctl
    {
        //帮助列表选中的记录（内码、代码、名称）
        public ClsGy_Base_Model oModel = new ClsGy_Base_Model();
        public string SQLName = "";
        public string SQLWhere = "";
        public string SQLOrder = "";
        public string SQLList = "";
        //下拉列表的查询语句
        public string SQLNameForDown = "";
        public string SQLWhereForDown = "";
        public string SQLOrderForDown = "";
        public string SQLNameByRelation = "";
        public string ViewNameForWeb = "";
        //帮助列表的过滤内容
        public string WherePart = "";

        /// <summary>
        /// 子类的实体 omodel，没有时为 oModel
        /// </summary>
        protected override object CurModel
        {
            // The override is needed because the base lookup would find this class's own oModel
            // first. Checking omodel first lets a subclass model receive the full record.
            get { return ClsModelSql.Field(this, "omodel") ?? oModel; }
        }

        /// <summary>
        /// 打开帮助列表（SQLName 的前三列为内码、代码、名称），选中一行放入 oModel，再按内码读取到子类实体
        /// </summary>
        public virtual bool RefreshView()
        {
            Pub_Control.frmHlpInfo oFrm = new Pub_Control.frmHlpInfo();
            try
            {
                oFrm.sTitle = MvarReportTitle;
                oFrm.sBill = MvarItemKey;
                oFrm.txtFindInfo.Text = WherePart;
                // The three parts are joined with no separator, so SQLWhere and SQLOrder must
                // carry their own leading spaces and keywords.
                DataSet Ds = oCn.RunProcReturn(SQLName + SQLWhere + SQLOrder, MvarItemKey, ref ClsPub.sExeReturnInfo);
                oFrm.grdShow.DataSource = Ds.Tables[0].DefaultView;
                // Column 0 holds the ID; it is hidden from the user but still read back below.
                oFrm.grdShow.Columns[0].Visible = false;
                oFrm.ShowDialog();
                if (oFrm.OKTag != ClsPub.Enum_OKTag.OK || oFrm.grdShow.CurrentRow == null) return false;
                DataGridViewCellCollection oCells = oFrm.grdShow.CurrentRow.Cells;
                oModel = new ClsGy_Base_Model();
                oModel.HItemID = ClsPub.isLong(oCells[0].Value);
                // Code and name are optional columns; with a one-column query they fall back to
                // empty strings.
                oModel.HNumber = oCells.Count > 1 ? ClsPub.isStrNull(oCells[1].Value) : "";
                oModel.HName = oCells.Count > 2 ? ClsPub.isStrNull(oCells[2].Value) : "";
                GetInfoByID(oModel.HItemID);
                return true;
            }
            finally
            {
                oFrm.Dispose();
            }
        }
    }
}
