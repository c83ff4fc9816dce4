/*
 * Keeps the Gy_UserMaterRelation rows that pair a material ID with a user ID, with every method
 * going through the one oCn helper. ShowBill fills DetailColl from the rows for a key. AddNew and
 * ModifyByID write every DetailColl entry back inside one transaction, and ModifyByID deletes the
 * key's old rows first. CheckBill and AbandonCheck set and clear the checker columns, and
 * LoadProcPrice reads only rows whose checker is filled, so the check state decides which prices
 * it finds.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;

namespace DAL
{
    //普通表
    public class ClsGy_UserMaterRelation_Ctl:ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// Clearing HChecker removes the key's rows from what LoadProcPrice can find, because that
        /// query needs a non-empty checker.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                //更新单据
                oCn.RunProc(" Update Gy_UserMaterRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = ""; return true;
            }
            catch (Exception e)
            { sReturn = e.Message.ToString(); return false; }
        }

        /// <summary>
        /// The update and the procedure call run outside a transaction. If the procedure throws,
        /// the rows are already marked checked with HStopflag 0, and false is still returned.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //更新单据
                oCn.RunProc(" Update Gy_UserMaterRelation set HStopflag=0,HChecker='" + Pub_Class.ClsPub.CurUserName + "',HCheckDate='" + Pub_Class.ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                //增加统一禁用、启用
                oCn.RunProc(" exec h_p_Gy_UserMaterRelationStopflag   " + lngBillKey.ToString());
                sReturn = ""; return true;
            }
            catch (Exception e)
            { sReturn = e.Message.ToString(); return false; }
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // An empty DetailColl commits no inserts and returns true. Any failure rolls back
                // every insert and rethrows, so the caller gets the exception rather than false.
                foreach (ClsGy_UserMaterRelation_Model  orec in DetailColl)
                {
                    // HUserID goes inside a quoted literal, so its single quotes are doubled
                    // first: a'b is written as 'a''b'. HMaterID is numeric and goes in unquoted.
                    oCn.RunProc("Insert into Gy_UserMaterRelation  (HMaterID,HUserID) values(" +
                          orec.HMaterID  + ",'" +
                          orec.HUserID.Replace("'", "''") + "') ");
                }
                oCn.Commit(); return true;
            }
            catch (Exception e)
            { oCn.RollBack(); throw e; }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // Returning false before BeginTran means an empty list never deletes the key's
                // existing rows.
                if (DetailColl.Count == 0) return false;
                oCn.BeginTran();
                // The old rows are removed after BeginTran, so a failed insert rolls this delete
                // back as well.
                base.DeleteByID(sItemID);
                foreach (ClsGy_UserMaterRelation_Model orec in DetailColl)
                {

                    oCn.RunProc("Insert into Gy_UserMaterRelation  (HMaterID,HUserID) values(" +
                 orec.HMaterID +  ",'" +
                orec.HUserID.Replace("'", "''") + "') ");

                }

                oCn.Commit(); return true;
            }
            catch (Exception e)
            { oCn.RollBack(); throw e; }
        }

        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
           
            try
            {
                System.Data.DataSet DS = new System.Data.DataSet();
                DS = oCn.RunProcReturn("Select * from Gy_UserMaterRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserMaterRelation");
           

                DetailColl.Clear();
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserMaterRelation_Model oDetail = new ClsGy_UserMaterRelation_Model();
                    // Every returned row has the queried HItemID, so reading it from row 0 gives
                    // the same value as row i.
                    oDetail.HItemID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
                    oDetail.HMaterID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HUserID = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[i]["HUserID"]);
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！"; return true;
            }
            catch (Exception e)
            { sReturn = e.Message; return false; }
        }

        public bool BatchModifyBill(long lngBillKey,double sPrice, ref string sReturn)
        {
            try
            {
                // Every row with the key gets the same HPrice. On error the message is stored and
                // the transaction is rolled back before false is returned.
                oCn.BeginTran();
                ////更新单据
                oCn.RunProc(" Update Gy_UserMaterRelation set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());

                oCn.Commit();
                sReturn = "修改单据成功！"; return true;
            }
            catch (Exception e)
            { sReturn = e.Message; oCn.RollBack(); return false; }
        }

        public double LoadProcPrice(long sMaterID, long sProcID)
        {
            double sPrice = 0;
            try
            {
                System.Data.DataSet DS = new System.Data.DataSet();
                // Only rows that are not stopped, are checked and have an HEndDate of today or
                // later qualify. Convert style 120 cut to 10 characters gives today as yyyy-mm-dd
                // for that comparison.
                DS = oCn.RunProcReturn("Select * from Gy_UserMaterRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserMaterRelation");
                if (DS == null  ) { return 0; }
               
                // Each row overwrites sPrice, so the last match wins: prices 5 then 7 return 7. No
                // match, a null DataSet or any exception all return 0.
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    sPrice = Pub_Class.ClsPub.isDoule(DS.Tables[0].Rows[i]["HPrice"]);
 
                }
                return sPrice;
            }
            catch (Exception ) { return 0; }
        }

        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
         public   List<ClsGy_UserMaterRelation_Model> DetailColl = new List<ClsGy_UserMaterRelation_Model>();

        public ClsGy_UserMaterRelation_Ctl()
        {
            MvarItemKey = "Gy_UserMaterRelation";
            MvarReportTitle = "用户物料权限表";
        }

    }
}
