/*
 * Inserts and updates production-type rows in Gy_ProdType by concatenating values from the public
 * oModel into SQL text run on the instance's oCn. AddNew and ModifyByID each wrap their statements
 * in one transaction, rolling back and rethrowing on any exception. Both finish by setting
 * HEndflag to 0 on the row whose HItemID equals oModel.HParentID. ModifyByID also calls
 * h_p_Gy_UpdateNumber with the new number and HOldNumber, which the caller must set first.
 * HavParentCode finds a different active row with a given number and stores its ID in
 * oModel.HItemID.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper; 
using Model;
namespace DAL
{
    public class ClsGy_ProdType_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        ClsCN oCn=new ClsCN();//同一事务用 
        public  Model.ClsGy_ProdType_Model oModel=new Model.ClsGy_ProdType_Model();
        /// <summary>
        /// Holds the number before editing. If it is left null, the concatenation turns it into
        /// empty text, so the procedure receives '.' as the old number.
        /// </summary>
        public string HOldNumber;
        public ClsGy_ProdType_Ctl()
        {
            MvarItemKey="Gy_ProdType";
            MvarReportTitle="生产类型设置";
            oModel=new Model.ClsGy_ProdType_Model();
        }
        /// <summary>
        /// Doubles single quotes (a'b becomes a''b) so text stays inside its quoted literal. Null
        /// passes through unchanged.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Writes nine columns. The flags become 1 or 0, while HParentID and HLevel go in
                // unquoted.
                oCn.RunProc("Insert into "+ this.MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)"+
                            "  Values('"+SqlStr(oModel.HNumber)+"','"+SqlStr(oModel.HName)+ "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()+"," + oModel.HLevel.ToString()+"," 
                                  + Convert.ToString(oModel.HEndFlag? 1:0)+"," + Convert.ToString(oModel.HStopflag? 1:0)
                                + ",'"+SqlStr(oModel.HRemark)+ "')", ref ClsPub.sExeReturnInfo);     
                 //修改父节点标志
                oCn.RunProc("Update "+this.MvarItemKey+ " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // The insert and the parent flag update succeed or fail together. The catch below
                // rolls back both.
                oCn.Commit();
                return true;
           }
            catch(Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }  
        }
  
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
               // Every editable column is overwritten from oModel, so any field the caller did not
               // fill is written with the model's current value.
               oCn.RunProc("Update "+this.MvarItemKey+" set  HNumber='"+SqlStr(oModel.HNumber)+"',HName='"+SqlStr(oModel.HName)+"',HShortNumber='"+SqlStr(oModel.HShortNumber)+"',HHelpCode='"+SqlStr(oModel.HHelpCode)+"',HLevel="+oModel.HLevel.ToString()+",HParentID="+oModel.HParentID.ToString()
                     +",HEndflag="+ Convert.ToString(oModel.HEndFlag ? 1 : 0)+",HStopflag="+ Convert.ToString(oModel.HStopflag ? 1 : 0)
                     +",HRemark= '"+SqlStr(oModel.HRemark)+"' Where HItemID="+sItemID, ref ClsPub.sExeReturnInfo);
                //专用于系统编码的编码修改
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+ MvarItemKey+"','"+SqlStr(oModel.HNumber)+".','"+SqlStr(HOldNumber)+".'" ,ref ClsPub. sExeReturnInfo);
                // Clears HEndflag on the parent now in oModel, after the number procedure has run.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                    throw (ex);
            }
  
        }   
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try {
                System.Data.DataSet ObjDs;
                 // Excludes the row being edited, so a record is never found as a match for its
                 // own number.
                 ObjDs=oCn.RunProcReturn("Select * from "+ this.MvarItemKey + " Where HStopflag=0 and HNumber='"+SqlStr(sCode)+ "' and HItemID<>"+sItemID+"", this.MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (ObjDs.Tables[0].Rows.Count == 0)    return false;
                //把父节点id赋给model
                    oModel.HItemID = Convert.ToInt64(ObjDs.Tables[0].Rows[0]["HItemID"]);
                return  true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }        
            
        }

    }
}
