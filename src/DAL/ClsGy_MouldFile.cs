/*
 * Loads a mould record as a bill: one header row from Gy_MouldFileMain plus two lists of entry
 * rows from Gy_MouldFileSub and Gy_MouldFileSub2, all keyed by HInterID. ShowBill fills the shared
 * omodel in place and rebuilds DetailColl and DetailEmpColl. It clears each list before adding
 * rows, so repeated calls do not pile up entries. GetByID is a lighter lookup on the same header
 * table: through GetInfo it replaces omodel with a new model holding only the material, model,
 * supplier and barcode fields. The constructor sets the table keys, title and bill type fields
 * inherited from ClsXt_BaseBill.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_MouldFile : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill. ShowBill overwrites fields on the existing instance, while
        /// GetInfo swaps in a new instance.
        /// </summary>
        public Model.ClsGy_MouldFileMain omodel = new Model.ClsGy_MouldFileMain();
        /// <summary>
        /// Entries from Gy_MouldFileSub for the bill last loaded by ShowBill.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsGy_MouldFileSub> DetailColl = new System.Collections.Generic.List<Model.ClsGy_MouldFileSub>();
        /// <summary>
        /// Entries from Gy_MouldFileSub2, mapped with the same columns as DetailColl.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsGy_MouldFileSub2> DetailEmpColl = new System.Collections.Generic.List<Model.ClsGy_MouldFileSub2>();
        public ClsGy_MouldFile()
        {
            this.MvarItemKeySub = "Gy_MouldFileSub";
            //单据表
            this.MvarItemKeySub2 = "Gy_MouldFileSub2";
            // The third and fourth sub-table keys are empty; ShowBill reads only the two entry
            // tables named above.
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";

            this.MvarItemKey = "Gy_MouldFileMain";
            this.MvarReportTitle = "模具档案";

            // BillType and HBillSubType are set to the same code.
            this.BillType = "3899";
            //单据类型
            this.HBillSubType = "3899";
        }

        ~ClsGy_MouldFile()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns false with a message in sReturn when no header row matches lngBillKey, and true
        /// with a success message otherwise. On any exception sReturn gets the exception text
        /// before the rethrow, and because sReturn is a ref parameter the caller still sees that
        /// text.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so the WHERE clause is a plain number, e.g. 1005 gives
                // HInterID=1005. This overload takes no return-info argument.
                DataSet ds = oCn.RunProcReturn("Select * from Gy_MouldFileMain Where HInterID=" + lngBillKey.ToString(), "Gy_MouldFileMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //主表
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text columns read with ToString().Trim() come out as trimmed strings, and a
                // database null becomes an empty string. Typed columns go through the ClsPub
                // converters instead.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // The close flag is converted to bool, while the close and delete dates stay as
                // text.
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Mould-specific descriptive fields, all converted to strings through
                // ClsPub.isStrNull.
                omodel.HMouldNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMouldNo"]);
                omodel.HName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HName"]);
                omodel.HModel = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HModel"]);
                omodel.HModel2 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HModel2"]);
                omodel.HDiameter = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDiameter"]);
                omodel.HSubjoin = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSubjoin"]);
                omodel.HSubjoin2 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSubjoin2"]);
                omodel.HPICNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPICNo"]);
                omodel.HWorkMaterModel = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HWorkMaterModel"]);

                // ID columns are converted with ClsPub.isLong, while the matching numbers
                // (HMaterNumber, HSupNumber) stay strings.
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HMouldType = ClsPub.isLong(ds.Tables[0].Rows[0]["HMouldType"]);
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HOutComDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOutComDate"]);
                omodel.HOutComNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOutComNo"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HSupNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSupNumber"]);
                omodel.HPrintQty = ClsPub.isLong(ds.Tables[0].Rows[0]["HPrintQty"]);
                omodel.HMouldStatus = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMouldStatus"]);
                omodel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWhID"]);
                omodel.HRoutingID = ClsPub.isLong(ds.Tables[0].Rows[0]["HRoutingID"]);
                omodel.HBomID = ClsPub.isLong(ds.Tables[0].Rows[0]["HBomID"]);
                omodel.HVersion = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVersion"]);
                omodel.HSPGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPGroupID"]);
                omodel.HSPID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPID"]);

                // Life and production figures are read as single-precision values through
                // ClsPub.isSingle.
                omodel.HDesignLife = ClsPub.isSingle(ds.Tables[0].Rows[0]["HDesignLife"]);
                omodel.HUseLife = ClsPub.isSingle(ds.Tables[0].Rows[0]["HUseLife"]);
                omodel.HLeaveLife = ClsPub.isSingle(ds.Tables[0].Rows[0]["HLeaveLife"]);
                omodel.HProdQty = ClsPub.isSingle(ds.Tables[0].Rows[0]["HProdQty"]);
                omodel.HProdWeight = ClsPub.isSingle(ds.Tables[0].Rows[0]["HProdWeight"]);
                
                // Entry rows are fetched only after the header is mapped. If this query throws,
                // omodel already holds the new header while DetailColl still holds the entries of
                // the bill shown before.
                DataSet ds1 = oCn.RunProcReturn("Select * from Gy_MouldFileSub Where HInterID=" + lngBillKey.ToString(), "Gy_MouldFileSub");

                // Cleared before refilling so entries from a previously shown bill do not remain;
                // an empty result leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MouldFileSub oRow = new ClsGy_MouldFileSub();
                    //表身
                    oRow.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    oRow.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    oRow.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    oRow.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oRow.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oRow.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Relation quantity and money are read as doubles through ClsPub.isDoule.
                    oRow.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    oRow.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    oRow.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    oRow.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    oRow.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oRow.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                   
                    // Rows are added in the order the query returns them; the SQL has no ORDER BY.
                    DetailColl.Add(oRow);
                }
                 DataSet ds2 = new DataSet();
                // The second entry table is queried with the same bill key, and the returned
                // DataSet takes the place of the empty one created on the line above.
                ds2 = oCn.RunProcReturn("Select * from Gy_MouldFileSub2 Where HInterID=" + lngBillKey.ToString(), "Gy_MouldFileMain");

                // Same clear-then-fill rule as DetailColl, so DetailEmpColl ends up holding
                // exactly the Sub2 rows of this bill.
                DetailEmpColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MouldFileSub2 oRow = new ClsGy_MouldFileSub2();
                    //表身
                    oRow.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    oRow.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    oRow.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    oRow.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oRow.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oRow.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oRow.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    oRow.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    oRow.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    oRow.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    oRow.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oRow.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    DetailEmpColl.Add(oRow);
                }
                // The success message is set only after both entry lists are rebuilt.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }


        /// <summary>
        /// The argument is matched against the header's HInterID column, e.g. 7 gives Where
        /// HInterID='7'. Returns false when nothing matches; otherwise GetInfo maps the first row.
        /// </summary>
        public bool GetByID(int HMaterID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID='" + HMaterID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Replaces omodel with a new header that holds only HMaterID, HInitModel, HSupNumber,
        /// HMaterNumber and HBarCode from the first row. Fields set earlier by ShowBill are lost,
        /// and DetailColl and DetailEmpColl are left untouched. Throws if Ds has no rows.
        /// </summary>
        public bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_MouldFileMain();
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HInitModel = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInitModel"]);
                omodel.HSupNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSupNumber"]);
                omodel.HMaterNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

}
