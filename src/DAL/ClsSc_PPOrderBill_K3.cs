/*
 * Reads, deletes and confirms bills of type 87 kept in the PPOrder header table and its
 * PPOrderEntry lines. ShowBill loads one header into omodel and its lines into DetailColl, so
 * those two fields hold data only after a successful ShowBill. The delete methods and
 * IsExistBillNo work straight on the database through oK3Cn. The maker name comes from t_User
 * through oCnK3, and confirmation goes to a stored procedure through oCn, so three inherited
 * connection members are in use.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    public class ClsSc_PPOrderBill_K3 : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Reused across ShowBill calls; only the fields ShowBill assigns are overwritten, and the
        /// others keep earlier values.
        /// </summary>
        public Model.ClsSc_PPOrderBillMain_K3 omodel = new Model.ClsSc_PPOrderBillMain_K3();
        /// <summary>
        /// Cleared and refilled by ShowBill with one entry per PPOrderEntry row.
        /// </summary>
        public List<Model.ClsSc_PPOrderBillSub_K3> DetailColl = new List<Model.ClsSc_PPOrderBillSub_K3>();

        public ClsSc_PPOrderBill_K3()
        {
            MvarItemKeySub = "PPOrderEntry";  //查看明细时用的Key
            MvarItemKeySub2 = "";  //特征
            MvarItemKeySub3 = "";   //单据跟踪
            MvarItemKeySub4 = "";   //多计量单位
            MvarItemKey = "PPOrder";   //打印
            MvarReportTitle = "预测单";   //Title
            this.BillType = "87";
        }

        ~ClsSc_PPOrderBill_K3()
        {
            this.DetailColl = null;
        }

        private static string SqlText(string sValue)
        {
            // Doubling single quotes lets the value sit inside a '...' SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string, so a null bill number searches for ''.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 是否已存在单据号
        /// </summary>  
        public bool IsExistBillNo(ref string sReturn, string sBillNo, Pub_Class.ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sql = "";
                // On Add any row with this number counts as a duplicate; on edit the bill's own
                // row is excluded, e.g. resaving bill 42 unchanged finds no rows because of
                // FInterID<>42.
                if (oBillStatus == Pub_Class.ClsPub.Enum_BillStatus.Add)
                {
                    sql = "Select FInterID from PPOrder where FTranType='" + this.BillType + "' and FBillNo ='" + SqlText(sBillNo) + "'";
                }
                else
                {
                    sql = "Select FInterID from PPOrder where FTranType='" + this.BillType + "' and FBillNo ='" + SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }

                DataSet tempDs = this.oK3Cn.RunProcReturn(sql, "PPOrder");

                if (tempDs.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }

                sReturn = "单号未重复";
                return false;
            }
            catch (Exception oerr)
            {
                // A query error also returns false, the same as 'not duplicate', so only sReturn
                // tells the two apart.
                sReturn = oerr.Message;
                return false;
            }
        }

        public void DeleteBillSub(long lngBillKey)
        {
            this.oK3Cn.RunProc("Delete From PPOrderEntry where FInterID=" + lngBillKey.ToString());
        }

        public void DeleteBillMain(long lngBillKey)
        {
            this.oK3Cn.RunProc("Delete From PPOrder where FInterID=" + lngBillKey.ToString());
        }

        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            DataSet tempds = new DataSet();

            try
            {
                this.oK3Cn.BeginTran();

                // Lines go before the header, and if either statement throws, RollBack undoes
                // both, so a failure leaves neither part deleted.
                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey);

                sReturn = "删除单据成功！";
                this.oK3Cn.Commit();

                return true;

            }
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oK3Cn.RollBack();
                return false;
            }


        }

        /// <summary>
        /// 重写ShowBill
        /// </summary>  
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //查询单据,只能查内部用id查表，外部id用v表查
                DataSet odata_main = this.oK3Cn.RunProcReturn("Select * from PPOrder Where FInterID=" + lngBillKey.ToString(), "PPOrder");

                // Only the not-found case returns false; every other failure is rethrown after
                // setting sReturn.
                if (odata_main.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //表头字段
                omodel.HInterID = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["FInterID"]);
                omodel.HBillNo = odata_main.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // FDate is parsed from its text; a null cell gives an empty string, which
                // Convert.ToDateTime rejects with a FormatException.
                omodel.HDate = Convert.ToDateTime(odata_main.Tables[0].Rows[0]["FDate"].ToString().Trim());

                DataSet odata_user = this.oCnK3.RunProcReturn("select fname from t_User where fuserid=" + Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["FBillerID"]), "t_User");
                // If no user matches FBillerID, HMaker is left as it was, possibly from a
                // previously shown bill.
                if (odata_user.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = odata_user.Tables[0].Rows[0][0].ToString();
                }
                // HMakeDate is the same FDate text, not a separate column.
                omodel.HMakeDate = odata_main.Tables[0].Rows[0]["FDate"].ToString().Trim();

                //显示明细
                DataSet odata_sub = this.oK3Cn.RunProcReturn("Select * from PPOrderEntry Where FInterID=" + lngBillKey.ToString(), "PPOrderEntry");

                // Clearing first keeps repeated ShowBill calls from appending to the previous
                // bill's lines.
                DetailColl.Clear();
                for (int i = 0; i < odata_sub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_PPOrderBillSub_K3 owb = new Model.ClsSc_PPOrderBillSub_K3();

                    owb.HInterID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["FInterID"].ToString());
                    owb.HEntryID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["FEntryID"].ToString());
                    owb.HCusID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["FCustID"].ToString());
                    owb.HMaterID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["FItemID"].ToString());
                    owb.HUnitID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["FUnitID"].ToString());

                    owb.HQty = Pub_Class.ClsPub.isDoule(odata_sub.Tables[0].Rows[i]["FAuxQty"].ToString());
                    // A null FNeedDate or FNeedDateEnd throws here, leaving DetailColl holding
                    // only the rows read so far.
                    owb.HBeginDate = Convert.ToDateTime(odata_sub.Tables[0].Rows[i]["FNeedDate"].ToString().Trim());
                    owb.HEndDate = Convert.ToDateTime(odata_sub.Tables[0].Rows[i]["FNeedDateEnd"].ToString().Trim());

                    owb.HRemark = odata_sub.Tables[0].Rows[i]["FNote"].ToString().Trim();

                    this.DetailColl.Add(owb);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception oerr)
            {
                sReturn = oerr.Message;
                throw oerr;
            }

        }
           
 
        public bool ConFirmBill(long HInterID,long HEntryID, DateTime HDate, long sType, ref string sReturn)
        {
            try
            {
                string sUserName = Pub_Class.ClsPub.CurUserName;
                // Only the user name is quoted and escaped, since the ids and sType are numbers.
                // ToShortDateString formats by the current culture, so the procedure receives the
                // date in that culture's short form.
                this.oCn.RunProc("exec h_p_Sc_PPOrderBill_K3_Check " + HInterID.ToString() + "," + HEntryID.ToString() + ",'" + HDate.ToShortDateString() + "','" + SqlText(sUserName) + "'," + sType.ToString());

                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }

    }
}
