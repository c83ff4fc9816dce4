/*
 * Lets a user pick source bills from a modal list dialog and turns the chosen grid rows into
 * selection records. A subclass fills in the view name, filter, ordering and key column. Refresh,
 * Refresh2, Refresh_A3 and Refresh3 append the caller's sWhere, hand the text and view to the
 * shared dialog oFrm, wait for it to close, then read its selected rows. Refresh and Refresh3 use
 * the first settings set, while Refresh2 and Refresh_A3 use the second ("…2") set.
 * DisSourceBillList and DisSourceBillList2 run the same query without a dialog and return a
 * DataSet.
 */
using Pub_Control;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;
using System.Data;

namespace DAL
{
    public class Cls_S_Xt_BaseBill
    {
        //单据名称及默认单据类型字符
        public string mvarReportTitle;
        /// <summary>
        /// Copied into each selection record as BillType; subclasses set it to a bill type code.
        /// </summary>
        public string mvarItemKey;
        public string mvarReportTitle2;
        public string mvarItemKey2;
        //当前界面的查询SQL
        public string ViewName = "";
        /// <summary>
        /// Appended directly after the caller's sWhere, so a condition beginning with "and" needs
        /// sWhere to open the WHERE clause, as in " where 1=1" followed by " and ...".
        /// </summary>
        public string sCondtion = "";
        public string sOrderSql = "";
        /// <summary>
        /// Handed to the dialog as its sPrimaryCol.
        /// </summary>
        public string sKeyCol = "";
        /// <summary>
        /// Column list placed between select and from in DisSourceBillList.
        /// </summary>
        public string sShowItemSql = "";

        /// <summary>
        /// Second settings set, used by Refresh2, Refresh_A3 and DisSourceBillList2.
        /// </summary>
        public string ViewName2 = "";
        public string sCondtion2 = "";
        public string sOrderSql2 = "";
        public string sKeyCol2 = "";
        public string sShowItemSql2 = "";
        //单据选择返回列表容器
        public frmHlpBillList oFrm = new frmHlpBillList();
        //存放单据选择列表内容的集合
        public List<BillSelect> oBillSelectColl = new List<BillSelect>();
        /// <summary>
        /// Filled only by Refresh_A3, whose records keep their IDs as strings.
        /// </summary>
        public List<BillSelect_A3> oBillSelectColl2 = new List<BillSelect_A3>();
        //初始化构造函数
        public Cls_S_Xt_BaseBill()
        {
        }
        //界面刷新函数
        public virtual bool Refresh(string sWhere)
        {
            string sReturn = "";
            int BillMainID, BillSubID, BillNoCol;
            //读取当前界面的查询SQL
            string tSQL;
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            // The dialog receives sWhere + sCondtion + sOrderSql as filter text; the view name is
            // passed to it separately.
            tSQL = sWhere + sCondtion + sOrderSql;
            try
            {
                //定义列表容器中主键显示列
                this.oFrm.sPrimaryCol = this.sKeyCol;
                this.oFrm.Text = mvarReportTitle;
                this.oFrm.lblCaption.Text = mvarReportTitle;
                this.oFrm.tSQL = tSQL;
                this.oFrm.ViewName = this.ViewName;
                // ShowDialog blocks until the user closes the list; the selection is read from its
                // grid afterwards.
                this.oFrm.ShowDialog();
                //刷新单据集合列表
                this.oBillSelectColl.Clear();
                // The Fun_GetCol results are used as cell indexes, so the list is expected to
                // contain columns named hmainid, hsubid and 单据号.
                BillMainID = this.oFrm.Fun_GetCol("hmainid");
                BillSubID = this.oFrm.Fun_GetCol("hsubid");
                BillNoCol = this.oFrm.Fun_GetCol("单据号");
                //循环读取所有已选中的单据信息
                for (int i = 0; i < this.oFrm.grdMain.SelectedRows.Count; i++)
                {
                    // One record per selected grid row, carrying the bill number, main and sub
                    // IDs, and this object's title and type.
                    BillSelect oj = new BillSelect();
                    oj.BillNo = ClsPub.isStrNull(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillNoCol].Value);
                    oj.BillMainID = ClsPub.isLong(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillMainID].Value);
                    oj.BillSubID = ClsPub.isLong(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillSubID].Value);
                    oj.BillTitle = this.mvarReportTitle;
                    oj.BillType = this.mvarItemKey;
                    this.oBillSelectColl.Add(oj);
                }
                // Returns true only when at least one row was selected; the collection is cleared
                // first, so an earlier selection never carries over.
                if (this.oBillSelectColl.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (System.Exception e)
            {
                sReturn = e.Message;
                // Any exception is swallowed and returns false, the same result as an empty
                // selection; the message stays in a local variable.
                return false;
            }
        }


        public virtual bool Refresh2(string sWhere)
        {
            string sReturn = "";
            int BillMainID, BillSubID, BillNoCol;
            //读取当前界面的查询SQL
            string tSQL;
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            // Same flow as Refresh but with the second settings set; results still go into
            // oBillSelectColl as BillSelect records, replacing whatever Refresh stored there.
            tSQL = sWhere + sCondtion2 + sOrderSql2;
            try
            {
                //定义列表容器中主键显示列
                this.oFrm.sPrimaryCol = this.sKeyCol2;
                this.oFrm.Text = mvarReportTitle2;
                this.oFrm.lblCaption.Text = mvarReportTitle2;
                this.oFrm.tSQL = tSQL;
                this.oFrm.ViewName = this.ViewName2;
                this.oFrm.ShowDialog();
                //刷新单据集合列表
                this.oBillSelectColl.Clear();
                BillMainID = this.oFrm.Fun_GetCol("hmainid");
                BillSubID = this.oFrm.Fun_GetCol("hsubid");
                BillNoCol = this.oFrm.Fun_GetCol("单据号");
                //循环读取所有已选中的单据信息
                for (int i = 0; i < this.oFrm.grdMain.SelectedRows.Count; i++)
                {
                    BillSelect oj = new BillSelect();
                    oj.BillNo = ClsPub.isStrNull(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillNoCol].Value);
                    oj.BillMainID = ClsPub.isLong(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillMainID].Value);
                    oj.BillSubID = ClsPub.isLong(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillSubID].Value);
                    oj.BillTitle = this.mvarReportTitle2;
                    oj.BillType = this.mvarItemKey2;
                    this.oBillSelectColl.Add(oj);
                }
                if (this.oBillSelectColl.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (System.Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }



        public virtual bool Refresh_A3(string sWhere)
        {
            string sReturn = "";
            int BillMainID, BillSubID, BillNoCol;
            //读取当前界面的查询SQL
            string tSQL;
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            // Same as Refresh2, except records go to oBillSelectColl2 and the IDs are read with
            // isStrNull, so they are kept as text.
            tSQL = sWhere + sCondtion2 + sOrderSql2;
            try
            {
                //定义列表容器中主键显示列
                this.oFrm.sPrimaryCol = this.sKeyCol2;
                this.oFrm.Text = mvarReportTitle2;
                this.oFrm.lblCaption.Text = mvarReportTitle2;
                this.oFrm.tSQL = tSQL;
                this.oFrm.ViewName = this.ViewName2;
                this.oFrm.ShowDialog();
                //刷新单据集合列表
                this.oBillSelectColl2.Clear();
                BillMainID = this.oFrm.Fun_GetCol("hmainid");
                BillSubID = this.oFrm.Fun_GetCol("hsubid");
                BillNoCol = this.oFrm.Fun_GetCol("单据号");
                //循环读取所有已选中的单据信息
                for (int i = 0; i < this.oFrm.grdMain.SelectedRows.Count; i++)
                {
                    BillSelect_A3 oj = new BillSelect_A3();
                    oj.BillNo = ClsPub.isStrNull(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillNoCol].Value);
                    oj.BillMainID = ClsPub.isStrNull(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillMainID].Value);
                    oj.BillSubID = ClsPub.isStrNull(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillSubID].Value);
                    oj.BillTitle = this.mvarReportTitle2;
                    oj.BillType = this.mvarItemKey2;
                    this.oBillSelectColl2.Add(oj);
                }
                if (this.oBillSelectColl2.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (System.Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }


        public DataSet DisSourceBillList(string sWhere)
        {
            try
            {
                ClsCN oCn = new ClsCN();
                // Runs "select sShowItemSql from ViewName" + sWhere + sCondtion + sOrderSql, with
                // the result table named after the view. On failure it appends a message to
                // ClsPub.sExeReturnInfo and returns null, so callers must check for null.
                return oCn.RunProcReturn("select " + sShowItemSql + " from " + ViewName + "  " + sWhere + sCondtion + sOrderSql, ViewName, ref Pub_Class.ClsPub.sExeReturnInfo);
            }
            catch (Exception e)
            {
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "返回单据列表失败！" + e.Message;
                return null;
            }
        }


        public DataSet DisSourceBillList2(string sWhere)
        {
            try
            {
                ClsCN oCn = new ClsCN();
                // Same query, built from the second settings set.
                return oCn.RunProcReturn("select " + sShowItemSql2 + " from " + ViewName2 + "  " + sWhere + sCondtion2 + sOrderSql2, ViewName2, ref Pub_Class.ClsPub.sExeReturnInfo);
            }
            catch (Exception e)
            {
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "返回单据列表失败！" + e.Message;
                return null;
            }
        }

        //界面刷新函数
        public virtual bool Refresh3(string sWhere)
        {
            string sReturn = "";
            int BillMainID;
            //读取当前界面的查询SQL
            string tSQL;
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            tSQL = sWhere + sCondtion + sOrderSql;
            try
            {
                //定义列表容器中主键显示列
                this.oFrm.sPrimaryCol = this.sKeyCol;
                this.oFrm.Text = mvarReportTitle;
                this.oFrm.lblCaption.Text = mvarReportTitle;
                this.oFrm.tSQL = tSQL;
                this.oFrm.ViewName = this.ViewName;
                this.oFrm.ShowDialog();
                //刷新单据集合列表
                this.oBillSelectColl.Clear();
                // Only the HMaterID column is read and stored as BillMainID; BillNo and BillSubID
                // stay unset, so here the main ID is a material ID.
                BillMainID = this.oFrm.Fun_GetCol("HMaterID");
                //循环读取所有已选中的单据信息
                for (int i = 0; i < this.oFrm.grdMain.SelectedRows.Count; i++)
                {
                    BillSelect oj = new BillSelect();
                    oj.BillMainID = ClsPub.isLong(this.oFrm.grdMain.Rows[this.oFrm.grdMain.SelectedRows[i].Index].Cells[BillMainID].Value);
                    oj.BillTitle = this.mvarReportTitle;
                    oj.BillType = this.mvarItemKey;
                    this.oBillSelectColl.Add(oj);
                }
                if (this.oBillSelectColl.Count > 0)
                    return true;
                else
                    return false;
            }
            catch (System.Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
    }
}
