/*
 * Loads, uploads and checks production pack-union bills (生产包装单), which are held in
 * Sc_PackUnionBillMain and Sc_PackUnionBillSub under bill type "3783". ShowBill fills omodel and
 * DetailColl from one bill's header and detail rows. AddBill_PDA, used for scan upload, flags the
 * bill's detail rows and writes its header in one transaction. GetInfoByID_View reads detail rows
 * through the view h_v_Sc_PackUnionBillSub with an extra filter. IsBarCode tells whether a barcode
 * is still unused within a bill. SqlText escapes the string values spliced into the insert and
 * into the barcode query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using System.Collections.Generic;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsSc_PackUnionBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill shown last. AddBill_PDA takes its own model argument with the same
        /// name, which hides this field inside that method.
        /// </summary>
        public ClsSc_PackUnionBillMain omodel = new ClsSc_PackUnionBillMain();
        /// <summary>
        /// Detail lines of the bill shown last, cleared and refilled by ShowBill.
        /// </summary>
        public List<ClsSc_PackUnionBillSub> DetailColl = new List<ClsSc_PackUnionBillSub>();
        public ClsSc_PackUnionBill()
        {
            MvarItemKeySub = "Sc_PackUnionBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_PackUnionBillMain";
            MvarReportTitle = "生产包装单";
            // AddBill_PDA writes this BillType into the HBillType column.
            BillType = "3783";
        }
        ~ClsSc_PackUnionBill()
        {
            DetailColl = null;
        }
        //加载单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // When no header row matches, the method returns false with a message and leaves
                // the loaded state untouched.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_PackUnionBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_PackUnionBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //表头信息
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);  
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // HDate goes through Convert.ToDateTime instead of a ClsPub helper. A NULL date
                // therefore throws InvalidCastException, which ends in the catch block.
                omodel.HDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HBarCode_Pack = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode_Pack"]);
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HBacker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDateDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HUpDater = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDater"]);
                omodel.HCloseDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HDeleteDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteDate"]);
                omodel.HDeleteMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteMan"]);
                //表体信息
                DataSet ds_Sc_PackUnionBillSub = oCn.RunProcReturn("Select * from Sc_PackUnionBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_PackUnionBillSub");
                DetailColl.Clear();
                for (int j = 0; j < ds_Sc_PackUnionBillSub.Tables[0].Rows.Count; j++)
                {
                    ClsSc_PackUnionBillSub oDetailItem = new ClsSc_PackUnionBillSub();
                    oDetailItem.HInterID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HInterID"]);
                    oDetailItem.HEntryID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HEntryID"]);
                    oDetailItem.HMaterID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HMaterID"]);
                    oDetailItem.HUnitID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HUnitID"]);
                    oDetailItem.HQty = ClsPub.isDoule(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HQty"]);
                    oDetailItem.HSourceID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HSourceID"]);
                    oDetailItem.HEquipID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HEquipID"]);
                    oDetailItem.HGroupID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HGroupID"]);
                    oDetailItem.HWorkerID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HWorkerID"]);
                    // The same applies to HScanDate: every detail row needs a non-NULL scan time,
                    // or the whole load fails.
                    oDetailItem.HScanDate = Convert.ToDateTime(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HScanDate"]);
                    oDetailItem.HBarCode = ClsPub.isStrNull(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HBarCode"]);
                    oDetailItem.HBarCode_Pack = ClsPub.isStrNull(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HBarCode_Pack"]);
                    oDetailItem.HRemark = ClsPub.isStrNull(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HRemark"]);
                    oDetailItem.HCloseMan = ClsPub.isStrNull(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HCloseMan"]);
                    oDetailItem.HCloseType = ClsPub.isBool(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HCloseType"]);
                    oDetailItem.HSourceInterID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HSourceInterID"]);
                    oDetailItem.HSourceEntryID = ClsPub.isLong(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HSourceEntryID"]);
                    oDetailItem.HSourceBillType = ClsPub.isStrNull(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HSourceBillType"]);
                    oDetailItem.HSourceBillNo = ClsPub.isStrNull(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HSourceBillNo"]);
                    oDetailItem.HRelationQty = ClsPub.isDoule(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HRelationQty"]);
                    oDetailItem.HRelationMoney = ClsPub.isDoule(ds_Sc_PackUnionBillSub.Tables[0].Rows[j]["HRelationMoney"]);
                    DetailColl.Add(oDetailItem);
                }
                sReturn = "显示单据成功！";
                return true;



            }
            catch (Exception e)
            {
                // The error text is set in sReturn and the exception is rethrown, so callers see
                // both.
                sReturn = e.Message;
                throw e;
            }

        }
        /// <summary>
        /// 包装扫描上传用
        /// </summary>
        public bool AddBill_PDA(ClsSc_PackUnionBillMain omodel, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                // Detail rows carrying this HInterID are flagged HStatus=1 before the header row
                // is inserted. If no such rows exist, the update touches nothing and the insert
                // still runs. Because both statements share the transaction, a failed insert also
                // undoes the flag.
                this.oCn.RunProc("update Sc_PackUnionBillSub set HStatus=1 where HInterID=" + omodel.HInterID );
                // HDate and HMakeDate take the database server's getdate(), so any dates on the
                // model are ignored. HBillType comes from this instance's BillType rather than
                // from the model. Numeric fields are concatenated as they are, and string fields
                // pass through SqlText.
                this.oCn.RunProc("Insert Into Sc_PackUnionBillMain" +
                     " (HYear,HPeriod,HBillType,HInterID,HDate,HBillNo,HBillStatus,HRemark,HICMOInterID,HICMOBillNo,HBarCode_Pack,HMaterID,HUnitID,HMaker,HMakeDate) " +
                " values(" + omodel.HYear + "," + omodel.HPeriod + ",'" + SqlText(BillType) + "'," +
                         omodel.HInterID + ",getdate(),'" + SqlText(omodel.HBillNo.ToString()) + "'," + omodel.HBillStatus + ",'" + SqlText(omodel.HRemark) + "'," +
                         omodel.HICMOInterID + ",'" + SqlText(omodel.HICMOBillNo.ToString()) + "','" + SqlText(omodel.HBarCode_Pack.ToString()) + "'," + omodel.HMaterID + "," + omodel.HUnitID + ",'" +
                         SqlText(omodel.HMaker) + "',getdate()) ");
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // The rollback also undoes the HStatus update made earlier in the same
                // transaction.
                this.oCn.RollBack();
                throw e;

            }
        }
        /// <summary>
        /// 查看
        /// </summary>
        public DataSet GetInfoByID_View(long HInterID,string sWhere)
        {
            try
            {
                // sWhere is appended after the HInterID condition with only a space. Callers must
                // pass either an empty string or a clause that begins with a connector such as
                // "and".
                DataSet ds = this.oCn.RunProcReturn("Select * from h_v_Sc_PackUnionBillSub Where HInterID=" + HInterID.ToString() + " " + sWhere, "h_v_Sc_PackUnionBillSub", ref ClsPub.sExeReturnInfo);
                // An empty result returns null rather than an empty DataSet, so callers must check
                // for null.
                if (ds.Tables[0].Rows.Count == 0) return null;     
                else return ds;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 编码重复时，判断包装编码是否存在
        /// </summary>
        public bool IsBarCode( string sBarCode,long HInterID )
        {
            try
            {
                // The search covers only the given bill, so the same barcode under another
                // HInterID does not count.
                DataSet ds = this.oCn.RunProcReturn("Select * from Sc_PackUnionBillSub Where HInterID=" + HInterID.ToString() + " and HBarCode='" + SqlText(sBarCode) + "'", "Sc_PackUnionBillSub", ref ClsPub.sExeReturnInfo);
                // True means the barcode is not yet in this bill. For example, if a row with
                // HBarCode 'A1' exists under HInterID 5, IsBarCode("A1", 5) returns false.
                if (ds.Tables[0].Rows.Count == 0) return true;
                else return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal, and maps null
        /// to an empty string. For example, a'b becomes a''b.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
       
    }
}
