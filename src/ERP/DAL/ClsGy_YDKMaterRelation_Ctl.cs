/*
 * Maintains the 亚德客 material cross-reference (Gy_YDKMaterRelation), where each row maps HMaterID
 * to HYDKMaterID with a validity range, a used flag and maker data. ShowBill loads all rows of one
 * HItemID into DetailColl. AddNew and ModifyByID write DetailColl back as inserts inside one
 * transaction, and ModifyByID deletes the existing rows first. CheckBill and AbandonCheck set or
 * clear the checker fields, BatchModifyBill sets HPrice, and GetMatePriceByCus asks a stored
 * procedure for a material's price for one customer.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsGy_YDKMaterRelation_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public List<ClsGy_YDKMaterRelation_Model> DetailColl = new List<ClsGy_YDKMaterRelation_Model>();
        public string HOldNumber;


        public ClsGy_YDKMaterRelation_Ctl()
        {

            MvarItemKey = "Gy_YDKMaterRelation";
            MvarReportTitle = "亚德客对照表设置";

        }

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled before text is placed in a
        /// quoted literal, e.g. x'y gives x''y.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 审核和弃审

        /// <summary>
        /// 弃审
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Clears the checker name and date; HUsed is left as it is.
                oCn.RunProc(" Update Gy_YDKMaterRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Checking also resets HUsed to 0 and records the escaped current user name and
                // the date from ClsPub.GetServerDate(-1).
                oCn.RunProc(" Update Gy_YDKMaterRelation set HUsed=0,HChecker='"
                    + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        #endregion
        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Each entry becomes one insert. An empty DetailColl commits nothing and returns
                // true, and any failed insert rolls back the whole batch before rethrowing.
                foreach (ClsGy_YDKMaterRelation_Model oM in DetailColl)
                {
                    // HUsed is written as 1 or 0. The begin and end dates go in as quoted text
                    // from their default ToString, and HMakeDate is concatenated the same way;
                    // HRemark and HMaker are escaped through SqlStr.
                    oCn.RunProc("Insert into Gy_YDKMaterRelation  (HInterID,HEntryID,HMaterID,HYDKMaterID,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" +
                    oM.HInterID.ToString() + "," + oM.HEntryID.ToString() + "," + oM.HMaterID.ToString() + "," + oM.HYDKMaterID.ToString() + ",'" + oM.HBeginDate.ToString() + "','"
                    + oM.HEndDate.ToString() + "'," + Convert.ToString(oM.HUsed ? 1 : 0) + ",'" + SqlStr(oM.HRemark) + "','" + SqlStr(oM.HMaker) + "','" + oM.HMakeDate + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Old rows are deleted before the inserts. There is no empty check here, so an
                // empty DetailColl leaves no rows and still returns true.
                base.DeleteByID(sItemID);
                foreach (ClsGy_YDKMaterRelation_Model oM in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_YDKMaterRelation  (HInterID,HEntryID,HMaterID,HYDKMaterID,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" +
                    oM.HInterID.ToString() + "," + oM.HEntryID.ToString() + "," + oM.HMaterID.ToString() + "," + oM.HYDKMaterID.ToString() + ",'" + oM.HBeginDate.ToString() + "','"
                    + oM.HEndDate.ToString() + "'," + Convert.ToString(oM.HUsed ? 1 : 0) + ",'" + SqlStr(oM.HRemark) + "','" + SqlStr(oM.HMaker) + "','" + oM.HMakeDate + "') ");
                }
                oCn.Commit();

                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 显示单据(带出整张单据)
        /// </summary>    
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDS = new DataSet();
                oDS = oCn.RunProcReturn("Select * from Gy_YDKMaterRelation Where HitemID=" + lngBillKey.ToString(), "Gy_YDKMaterRelation");
                // Cleared first so rows from a previously shown bill do not remain; zero matching
                // rows still return true.
                DetailColl.Clear();
                for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_YDKMaterRelation_Model omodelSub = new ClsGy_YDKMaterRelation_Model();
                    // Numeric columns are passed to ClsPub.isLong as text via ToString.
                    omodelSub.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HInterID"].ToString());
                    omodelSub.HEntryID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodelSub.HMaterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodelSub.HYDKMaterID = ClsPub.isLong(oDS.Tables[0].Rows[i]["HYDKMaterID"].ToString());
                    // HRemark and HChecker are trimmed; HMaker is not.
                    omodelSub.HRemark = oDS.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaker = oDS.Tables[0].Rows[i]["HMaker"].ToString();
                    omodelSub.HMakeDate = ClsPub.isDate(oDS.Tables[0].Rows[i]["HMakeDate"]);
                    omodelSub.HBeginDate = ClsPub.isDate(oDS.Tables[0].Rows[i]["HBeginDate"]);
                    omodelSub.HEndDate = ClsPub.isDate(oDS.Tables[0].Rows[i]["HEndDate"]);
                    omodelSub.HChecker = oDS.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodelSub.HCheckDate = ClsPub.isDate(oDS.Tables[0].Rows[i]["HCheckDate"]);
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        /// 批量修改价格
        /// </summary>    
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Every row with this HItemID gets the same price; failure rolls back and returns
                // false with the message in sReturn.
                oCn.RunProc(" Update Gy_YDKMaterRelation set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
        }

        public double GetMatePriceByCus(long HMaterID, long HCusID)
        {
            try
            {
                DataSet oDS = new DataSet();
                // The procedure receives the material and customer IDs as positional arguments;
                // gy_czygl is the table name given to RunProcReturn.
                oDS = oCn.RunProcReturn("exec  h_p_Gy_GetMatePrice_Cus " + HMaterID.ToString() + "," + HCusID.ToString(), "gy_czygl");
                // Only the first row's 单价 column is read. When the procedure returns no row,
                // Rows[0] throws and the catch returns 0.
                double HPrice = ClsPub.isDoule(oDS.Tables[0].Rows[0]["单价"]);
                return HPrice;
            }
            catch (Exception)
            {
                // Any failure, including an empty result, gives a price of 0.
                return 0;
            }
        }
    }
}
