/*
 * Maintains user-to-warehouse permission rows in Gy_UserStockRelation, one row per warehouse ID
 * and user ID. DetailColl is the exchange point: ShowBill loads a key's rows into it, and AddNew
 * and ModifyByID insert from it inside a transaction on oCn. Checking writes the checker, the
 * server date and HStopflag 0, then calls a stored procedure with the key. Abandoning the check
 * blanks those stamps. Price lookups only consider checked, unexpired rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using Model;
using System.Collections.Generic;
using DBUtility;


namespace DAL
{
    public class ClsGy_UserStockRelation_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance has its own helper. BeginTran, Commit and RollBack in this class all act
        /// on it.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public List<ClsGy_UserStockRelation_Model> DetailColl = new List<ClsGy_UserStockRelation_Model>();
        public string HOldNumber;
        public ClsGy_UserStockRelation_Ctl()
        {
            MvarItemKey = "Gy_UserStockRelation";
            MvarReportTitle = "用户仓库权限表";
        }
        /// <summary>
        /// 弃核
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update Gy_UserStockRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }

        }

        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUserName = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string sDateTime = ClsPub.GetServerDate(-1);

                // The user name has its quotes doubled on the previous lines and a null name is
                // sent as empty. The date comes from ClsPub.GetServerDate(-1).
                oCn.RunProc(" Update Gy_UserStockRelation set HStopflag=0,HChecker='" + sUserName + "',HCheckDate='" + sDateTime + "' Where HItemID=" + lngBillKey.ToString());


                // Runs only after the update has succeeded, so the procedure sees the new checker
                // and HStopflag 0. A failure in either statement returns false with the message in
                // sReturn.
                oCn.RunProc(" exec h_p_Gy_UserStockRelationStopflag   " + lngBillKey.ToString());


                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }

        }

        public override bool AddNew()
        {
            try
            {

                oCn.BeginTran();

                foreach (ClsGy_UserStockRelation_Model oUnitGrpDetailModel in DetailColl)
                {
                    // HWHID is written unquoted as a number. HUserID is written as a quoted string
                    // with its single quotes doubled.
                    oCn.RunProc("Insert into Gy_UserStockRelation  (HWHID,HUserID) values(" +
                         oUnitGrpDetailModel.HWHID.ToString() + ",'" +
                         oUnitGrpDetailModel.HUserID.ToString().Replace("'", "''") + "') ");


                }
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw (err);
            }
        }

        /// <summary>
        /// The base DeleteByID for the key and the inserts for each DetailColl entry run between
        /// BeginTran and Commit on oCn. Any exception rolls back oCn and is rethrown.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // Guards against an empty list, so DeleteByID is not reached when nothing would be
                // inserted afterwards, and the caller gets false.
                if (DetailColl.Count == 0) return false;
                oCn.BeginTran();

                base.DeleteByID(sItemID);

                foreach (ClsGy_UserStockRelation_Model oUnitGrpDetailModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_UserStockRelation  (HWHID,HUserID) values(" +
                         oUnitGrpDetailModel.HWHID.ToString() + ",'" +
                         oUnitGrpDetailModel.HUserID.ToString().Replace("'", "''") + "') ");

                }


                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw (err);
            }
        }

        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = new DataSet();
                oDataSet = oCn.RunProcReturn("Select * from Gy_UserStockRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserStockRelation");

                // Clearing first means the list holds only this key's rows. With no rows it is
                // empty and the result is still true.
                DetailColl.Clear();
                for (int iRow = 0; iRow < oDataSet.Tables[0].Rows.Count; iRow++)
                {
                    ClsGy_UserStockRelation_Model omodel = new ClsGy_UserStockRelation_Model();
                    omodel.HWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[iRow]["HWHID"]);
                    omodel.HUserID = ClsPub.isStrNull(oDataSet.Tables[0].Rows[iRow]["HUserID"]);


                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                return false;
            }

        }

        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {

            try
            {

                oCn.BeginTran();

                // Sets one price on every row carrying this HItemID.
                oCn.RunProc(" Update Gy_UserStockRelation set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());

                sReturn = "修改单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                return false;
            }

        }

        /// <summary>
        /// Gives 0 when the query fails, returns null or matches nothing. Otherwise it gives the
        /// HPrice of the last row in the result set.
        /// </summary>
        public double LoadProcPrice(long sMaterID, long  sProcID)
        {
            double s=0;
            try
            {
                DataSet oDataSet = new DataSet() ;
                oDataSet = oCn.RunProcReturn("Select * from Gy_UserStockRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString()  + " and HProcID="+ sProcID.ToString()  , "Gy_UserStockRelation");
                if (oDataSet == null)
                {
                    return 0;
                }
                // With several matching rows each one overwrites s, so prices 3.0 then 4.0 return
                // 4.0.
                for (int iRow = 0; iRow < oDataSet.Tables[0].Rows.Count; iRow++)
                {
 
                    s = ClsPub.isDoule(oDataSet.Tables[0].Rows[iRow]["HPrice"]);
                   
                }
                return s;
            }
            catch (Exception)
            {
                return 0;
            }





        }

    }
}
