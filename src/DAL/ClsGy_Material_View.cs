/*
 * Looks up material records for the forms: single records from the Gy_Material table by ID or
 * number, several at once through a pick-list dialog, and stock figures through a stored
 * procedure. The single lookups pass their DataSet to GetInfo, which fills a new omodel from the
 * first row. RefreshViewMul shows frmHlpInfo and, after the user confirms, clears omodelList and
 * adds one model per selected grid row, leaving omodel on the last one added. GetStockQty returns
 * false on failure instead of rethrowing like the other methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Control;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsGy_Material_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsGy_Material_Model omodel = new Model.ClsGy_Material_Model();
        /// <summary>
        /// Filled only by RefreshViewMul and cleared at the start of each confirmed pick, so it
        /// holds just the latest selection.
        /// </summary>
        public List<Model.ClsGy_Material_Model> omodelList = new List<Model.ClsGy_Material_Model>();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_Material_View()
        {
            // A separate view name is kept for web use; the lookups below read Gy_Material and the
            // list query reads h_v_Gy_Material.
            ViewNameForWeb = "h_v_Gy_Material_ForWeb";
            this.MvarReportTitle = "物料设置";
            this.MvarItemKey = "Gy_Material";
            // Lists only active end-level materials: HStopflag=0 excludes stopped ones and
            // HEndFlag<>0 keeps only rows flagged as end nodes.
            this.SQLName =
"Select HItemID,HNumber 物料代码,HName 物料名称,HModel 规格型号," +
            "HSubjoin 图号1,HSubjoin2 图号2,HColor 颜色," +
            "HUnitNumber 单位代码,HUnitName  计量单位 from h_v_Gy_Material where HStopflag=0 and HEndFlag<>0 Order by HItemID ";
        }

        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        #region IDisposable 成员

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The ID is written as a quoted literal, e.g. 15 gives HItemID='15'; stopped
                // materials still match.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public bool RefreshViewMul()
        {
            try
            {
                // The dialog receives the report title, the view name in sBill and WherePart as
                // its initial search text.
                frmHlpInfo objHlp = new frmHlpInfo();
                string sSQL = this.SQLName;
                objHlp.sTitle = this.MvarReportTitle;
                objHlp.sBill = "h_v_Gy_Material";
                objHlp.txtFindInfo.Text = this.WherePart;
                objHlp.sOtherItem = "";
                objHlp.grdShow.RowTemplate.Height = 20;
                ((Form)objHlp).ShowDialog();
                // Any result other than OK returns false and leaves omodelList and omodel as they
                // were.
                if (objHlp.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    if (objHlp.grdShow.SelectedRows == null)
                    { return false; }
                    this.omodelList.Clear();
                    // Each selected row is read through its grid index, so the grid must hold item
                    // ID, number, name and model in cells 0 to 3, unit number and name in cells 4
                    // and 5, and unit ID in cell 6.
                    for (int ii = 0; ii < objHlp.grdShow.SelectedRows.Count; ii++)
                    {
                        this.omodel = new ClsGy_Material_Model();
                        this.omodel.HItemID = ClsPub.isLong(objHlp.grdShow.Rows[objHlp.grdShow.SelectedRows[ii].Index].Cells[0].Value);
                        this.omodel.HNumber = ClsPub.isStrNull(objHlp.grdShow.Rows[objHlp.grdShow.SelectedRows[ii].Index].Cells[1].Value);
                        this.omodel.HName = ClsPub.isStrNull(objHlp.grdShow.Rows[objHlp.grdShow.SelectedRows[ii].Index].Cells[2].Value);
                        this.omodel.HModel = ClsPub.isStrNull(objHlp.grdShow.Rows[objHlp.grdShow.SelectedRows[ii].Index].Cells[3].Value);
                        // Unlike the other cells, this value has ToString called on it before
                        // conversion, so the cell must hold a value.
                        this.omodel.HUnitID = ClsPub.isLong(objHlp.grdShow.Rows[objHlp.grdShow.SelectedRows[ii].Index].Cells[6].Value.ToString());
                        this.omodel.HUnitNumber = ClsPub.isStrNull(objHlp.grdShow.Rows[objHlp.grdShow.SelectedRows[ii].Index].Cells[4].Value);
                        this.omodel.HUnitName = ClsPub.isStrNull(objHlp.grdShow.Rows[objHlp.grdShow.SelectedRows[ii].Index].Cells[5].Value);
                        // Each pass adds a new model object, so the list entries are distinct and
                        // omodel ends as the last entry.
                        this.omodelList.Add(this.omodel);
                    }
                }
                else { return false; }
                // Reached only on the OK path, after the grid values have been copied out of the
                // dialog.
                objHlp.Dispose();
                objHlp = null;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Runs h_p_Kf_GetMaterStockQty with the material ID and 0, e.g. ID 15 gives exec
        /// h_p_Kf_GetMaterStockQty  15,0, and returns the first row's sSQL column through s.
        /// </summary>
        public bool GetStockQty(Int64 HMaterID, ref string s)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("exec h_p_Kf_GetMaterStockQty  " + HMaterID.ToString() + ",0", "h_p_Kf_GetMaterStockQty");
                // An empty result leaves s unchanged and returns false.
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                s = ClsPub.isStrNull(ds.Tables[0].Rows[0]["sSQL"]);
                return true;
            }
            catch (Exception)
            {
                // Any exception, such as a failed query or a missing sSQL column, becomes false
                // with s unchanged.
                return false;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is built each time and every column below is read from the first
                // row, so the query behind the DataSet must return all of them; a missing one
                // throws from the row indexer and is rethrown.
                this.omodel = new Model.ClsGy_Material_Model();
                //基础属性
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                this.omodel.HModel = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HModel"]);
                this.omodel.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitID"]);
                //物料类别
                this.omodel.HMaterClsID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterClsID"]);
                this.omodel.HMaterTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterTypeID"]);
                //参考属性
                this.omodel.HUnitGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitGroupID"]);
                this.omodel.HWhID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWhID"]);

                this.omodel.HRoutingID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HRoutingID"]);
                this.omodel.HBomID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HBomID"]);
                //辅助计量
                this.omodel.HSecUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSecUnitID"]);
                // The secondary unit and its rate are only copied here; no conversion between
                // units happens in this method.
                this.omodel.HSecUnitRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSecUnitRate"]);

                this.omodel.HHighStock = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HHighStock"]);
                this.omodel.HLowStock = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HLowStock"]);
                this.omodel.HSafeStock = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSafeStock"]);
                this.omodel.HOrderPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HOrderPrice"]);
                this.omodel.HSalePrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSalePrice"]);

                //扩展属性
                this.omodel.HKeepDays = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HKeepDays"]);
                this.omodel.HPlanPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPlanPrice"]);
                this.omodel.HstdPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HstdPrice"]);
                this.omodel.HQtyMin = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQtyMin"]);
                this.omodel.HQtyMax = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQtyMax"]);
                this.omodel.HVersion = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HVersion"]);
                this.omodel.HEngName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEngName"]);
                this.omodel.HEngModel = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEngModel"]);
                this.omodel.HPropertyTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPropertyTypeID"]);
                this.omodel.HSPGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPGroupID"]);
                this.omodel.HSPID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSPID"]);
                this.omodel.HSubjoin = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSubjoin"]);
                this.omodel.HSubjoin2 = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSubjoin2"]);
                this.omodel.HColor = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HColor"]);

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
