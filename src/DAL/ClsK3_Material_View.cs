/*
 * Reads material records from the h_v_K3_Material view and lets a user pick them. GetInfoByID and
 * GetInfoByNumber query the view and fill a new omodel from the first row through GetInfo.
 * RefreshView and RefreshViewMul open the frmHlpInfo picker on the same view, filtered by
 * WherePart. After OK, the first copies the current grid row into omodel. The second copies every
 * selected row into omodelList. Both read fixed cell positions from the picker grid, so they
 * depend on that grid's column layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SQLHelper;
using DBUtility;
using Pub_Class;
using System.Windows.Forms;
using Pub_Control;
using Model;

namespace DAL
{
    public class ClsK3_Material_View : ClsGy_Base_View
    {
        /// <summary>
        /// Filled in two ways. GetInfo fills every field from a query, while the pickers set only
        /// the ID, number, name, model and unit fields.
        /// </summary>
        public Model.ClsK3_Material_Model omodel = new ClsK3_Material_Model();
        /// <summary>
        /// Filled only by RefreshViewMul, which clears it first, so it holds just the latest
        /// multi-row selection.
        /// </summary>
        public List<Model.ClsK3_Material_Model> omodelList = new List<ClsK3_Material_Model>();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsK3_Material_View()
        {

            MvarReportTitle = "物料设置";
            // The key is a view name rather than a table, so the ID and number lookups below also
            // query the view.
            MvarItemKey = "h_v_K3_Material";
            SQLName = "Select HItemID,Hnumber 物料代码,Hname 物料名称,HModel 规格型号,HPicNo 图号,HUnitNumber 单位代码,Hunitname 计量单位,HUnitID from h_v_K3_Material where hstopflag=0  Order by 物料代码 ";
            // A list query with no Where clause, ending in a space.
            SQLList = "Select * from " + MvarItemKey + " ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static String SqlText(String sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override Boolean GetInfoByID(long sItemID)
        {
            try
            {
                DataSet tmpDs = new DataSet();
                // The ID is written as a quoted literal. No match returns false and leaves omodel
                // unchanged.
                tmpDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (tmpDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(tmpDs);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public override Boolean GetInfoByNumber(String sNumber)
        {
            try
            {
                DataSet tmpDs = new DataSet();
                // The number goes through SqlText, which doubles quotes and turns null into an
                // empty string.
                tmpDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (tmpDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(tmpDs);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public override Boolean GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_Material_Model();

                // HItemID is converted with Convert.ToInt64, so DBNull there throws. Most other
                // columns go through the ClsPub helpers.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HModel = DS.Tables[0].Rows[0]["HModel"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HhgNumber = DS.Tables[0].Rows[0]["HhgNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HPhaseFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HPhaseFlag"]);

                omodel.HUnitID = ClsPub.isLong(DS.Tables[0].Rows[0]["HUnitID"]);
                omodel.HQtyDecimal = ClsPub.isLong(DS.Tables[0].Rows[0]["HQtyDecimal"]);
                omodel.HPriceDecimal = ClsPub.isLong(DS.Tables[0].Rows[0]["HPriceDecimal"]);
                omodel.HProcID = ClsPub.isLong(DS.Tables[0].Rows[0]["HProcID"]);
                // The pack and card price columns are read with isSingle into single-precision
                // values.
                omodel.HBigPackPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HBigPackPrice"]);
                omodel.HColorMidPackPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HColorMidPackPrice"]);
                omodel.HWhiteMidPackPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HWhiteMidPackPrice"]);
                omodel.HColorSmlPackPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HColorSmlPackPrice"]);
                omodel.HWhiteSmlPackPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HWhiteSmlPackPrice"]);
                omodel.HPaperCardPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HPaperCardPrice"]);

                omodel.HPlasticBagPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HPlasticBagPrice"]);
                omodel.HPlasticCardPrice = ClsPub.isSingle(DS.Tables[0].Rows[0]["HPlasticCardPrice"]);
                
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

         
         /// <summary>
         /// 刷新列表
         /// </summary>
        public override Boolean RefreshView()  
         {
             try
             {
                 // The picker works on the h_v_K3_Material view and starts with WherePart as its
                 // search text. Its rows are set to a height of 20.
                 frmHlpInfo frmF = new frmHlpInfo();

                 frmF.sTitle = MvarReportTitle;
                 frmF.sBill = "h_v_K3_Material";
                 frmF.txtFindInfo.Text = WherePart;               
                 frmF.sOtherItem = "";
                 frmF.grdShow.RowTemplate.Height = 20;

                 // ShowDialog blocks until the picker closes, and OKTag then tells whether the
                 // user confirmed.
                 frmF.ShowDialog();

                 if (frmF.OKTag == ClsPub.Enum_OKTag.OK)
                 {
                     if (frmF.grdShow.CurrentRow == null)
                     {
                         return false;
                     }
                     else
                     {
                         // The existing omodel is updated in place, not replaced. Fields the grid
                         // does not supply keep any values from an earlier load. Cells 0 to 3 give
                         // the ID, number, name and model. Cell 6 gives HUnitID, and cells 4 and 5
                         // give the unit number and unit name.
                         omodel.HItemID = ClsPub.isLong(frmF.grdShow.Rows[frmF.grdShow.CurrentRow.Index].Cells[0].Value);
                         omodel.HNumber = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.CurrentRow.Index].Cells[1].Value);
                         omodel.HName = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.CurrentRow.Index].Cells[2].Value);
                         omodel.HModel = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.CurrentRow.Index].Cells[3].Value);
                         omodel.HUnitID = ClsPub.isLong(frmF.grdShow.Rows[frmF.grdShow.CurrentRow.Index].Cells[6].Value.ToString());
                         omodel.HUnitNumber = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.CurrentRow.Index].Cells[4].Value);
                         omodel.HUnitName = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.CurrentRow.Index].Cells[5].Value);
                     }
                 }
                 else
                 {
                     // A cancelled dialog returns false without touching omodel.
                     return false;
                 }
                 // The form is disposed only here, after a confirmed pick.
                 frmF.Dispose();
                 frmF = null;
                 return true;
             }
             catch (Exception ee)
             {
                 throw ee;
             }
 
         }

        /// <summary>
        /// Opens the same picker as RefreshView but collects all selected rows, for callers that
        /// need several materials at once.
        /// </summary>
        public Boolean RefreshViewMul()   
         {
             try
             {
                 frmHlpInfo frmF = new frmHlpInfo();

                 frmF.sTitle = MvarReportTitle;
                 frmF.sBill = "h_v_K3_Material";
                 frmF.txtFindInfo.Text = WherePart;
                 frmF.sOtherItem = "";
                 frmF.grdShow.RowTemplate.Height = 20;

                 frmF.ShowDialog();

                 if (frmF.OKTag == ClsPub.Enum_OKTag.OK)
                 {
                     if (frmF.grdShow.SelectedRows == null)
                     {
                         return false;
                     }
                     else
                     {
                         // Clearing the list first means earlier selections never mix with this
                         // one.
                         omodelList.Clear();
                         for (int k = 0; k < frmF.grdShow.SelectedRows.Count;k++)
                         {
                             // Each selected row gets its own model instance, so list entries do
                             // not share state. After the loop, omodel refers to the last row
                             // added.
                             omodel = new ClsK3_Material_Model();
                             omodel.HItemID = ClsPub.isLong(frmF.grdShow.Rows[frmF.grdShow.SelectedRows[k].Index].Cells[0].Value);
                             omodel.HNumber = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.SelectedRows[k].Index].Cells[1].Value);
                             omodel.HName = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.SelectedRows[k].Index].Cells[2].Value);
                             omodel.HModel = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.SelectedRows[k].Index].Cells[3].Value);
                             // The same fixed cell positions as RefreshView are used. Cell 6 is
                             // read with ToString before conversion.
                             omodel.HUnitID = ClsPub.isLong(frmF.grdShow.Rows[frmF.grdShow.SelectedRows[k].Index].Cells[6].Value.ToString());
                             omodel.HUnitNumber = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.SelectedRows[k].Index].Cells[4].Value);
                             omodel.HUnitName = ClsPub.isStrNull(frmF.grdShow.Rows[frmF.grdShow.SelectedRows[k].Index].Cells[5].Value);
                             omodelList.Add(omodel);
                         }
                     }
                 }
                 else
                 {
                     // Cancelling returns false and leaves omodelList as it was.
                     return false;
                 }
                 frmF.Dispose();
                 frmF = null;
                 return true;
             }
             catch (Exception ee)
             {
                 throw ee;
             }
         }
    }
}
