/*
 * Writes process-setting rows into the table named by MvarItemKey ("Gy_Process"), building each
 * SQL statement by concatenating values taken from the public oModel. Callers fill oModel first,
 * and also HOldNumber before an edit, then call AddNew or ModifyByID. Each of these runs its
 * statements on the instance's oCn inside one transaction: it commits on success, and on any
 * exception it rolls back and rethrows. After a row is saved, the row whose HItemID equals
 * oModel.HParentID gets HEndflag set to 0. HavParentCode looks up a different active row by number
 * and, on a hit, leaves that row's ID in oModel.HItemID.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper; 
using Model;

namespace DAL
{
    public class ClsGy_Process_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        ClsCN oCn=new ClsCN();//同一事务用 
        /// <summary>
        /// Holds every column value that AddNew and ModifyByID write. The constructor replaces this
        /// instance with a fresh model.
        /// </summary>
        public  Model.ClsGy_Process_Model oModel=new Model.ClsGy_Process_Model();
        /// <summary>
        /// The number the record had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber
        /// next to the new number, so set it before calling.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Process_Ctl()
        {
            MvarItemKey="Gy_Process";
            MvarReportTitle="工序设置";
            oModel=new Model.ClsGy_Process_Model();
        }
        /// <summary>
        /// Doubles each single quote so text stays inside its '...' literal, e.g. O'Neil becomes
        /// O''Neil. Null is returned as null.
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
                // Booleans are written as 1 or 0, so HTypeFlow true gives 1. Numeric fields such
                // as HParentID, HDeptID and HFixPrice are appended unquoted through their string
                // form.
                oCn.RunProc("Insert into "+ this.MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HTypeFlow,HTypeCount,HDeptNumber,HSNo,HLevel,HEndFlag,HStopflag,HRemark,HDeptID,HBarCode,HProcessID_K3,HBillSubType,HAutoTrunFlag,HFixPrice,HOverFixPrice,HProcMulID)"+
                            "  Values('"+SqlStr(oModel.HNumber)+"','"+SqlStr(oModel.HName)+ "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()+"," +  Convert.ToString(oModel.HTypeFlow? 1:0)+"," + Convert.ToString(oModel.HTypeCount? 1:0)+",'" +  SqlStr(oModel.HDeptNumber)+"'," + oModel.HSNo.ToString()+"," + oModel.HLevel.ToString()+"," 
                                  + Convert.ToString(oModel.HEndFlag? 1:0)+"," + Convert.ToString(oModel.HStopflag? 1:0)+",'"+SqlStr(oModel.HRemark)+ "'," + (oModel.HDeptID)+ ",'" + SqlStr(oModel.HBarCode)+"'," + oModel.HProcessID_K3+",'" + SqlStr(oModel.HBillSubType)+ "'," + Convert.ToString(oModel.HAutoTrunFlag ? 1 : 0)+","
                                  + (oModel.HFixPrice)+"," + (oModel.HOverFixPrice)+","+oModel.HProcMulID.ToString()+")" , ref ClsPub.sExeReturnInfo);     
                 //修改父节点标志
                oCn.RunProc("Update "+this.MvarItemKey+ " set HEndflag=0 where HItemID=" + oModel.HParentID.ToString(), ref ClsPub.sExeReturnInfo);
                // The insert and the parent update commit together. If either statement throws,
                // the catch rolls both back.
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
               // Overwrites every editable column of row sItemID from oModel. The procedure then
               // receives the new and old numbers, each with a period appended: new 01.02 and old
               // 01.01 are sent as '01.02.' and '01.01.'.
               oCn.RunProc("Update "+this.MvarItemKey+" set  HNumber='"+SqlStr(oModel.HNumber)+"',HName='"+SqlStr(oModel.HName)+"',HShortNumber='"+SqlStr(oModel.HShortNumber)+"',HHelpCode='"+SqlStr(oModel.HHelpCode)+"',HLevel="+oModel.HLevel+",HParentID="+oModel.HParentID
                     +",HSNo="+oModel.HSNo+",HDeptID="+oModel.HDeptID+ ",HProcessID_K3="+ oModel.HProcessID_K3+",HBillSubType='"+SqlStr(oModel.HBillSubType)+"',HDeptNumber='"+SqlStr(oModel.HDeptNumber)+"',HBarCode='"+SqlStr(oModel.HBarCode)    
                    +"',HProcMulID=" + oModel.HProcMulID+",HFixPrice="+oModel.HFixPrice+",HOverFixPrice="+oModel.HOverFixPrice+",HEndflag="+ Convert.ToString(oModel.HEndFlag ? 1 : 0)+",HStopflag="+ Convert.ToString(oModel.HStopflag ? 1 : 0)
                    + ",HTypeFlow=" + Convert.ToString(oModel.HTypeFlow ? 1 : 0)+",HTypeCount=" + Convert.ToString(oModel.HTypeCount ? 1 : 0)+",HAutoTrunFlag=" + Convert.ToString(oModel.HAutoTrunFlag ? 1 : 0)+",HRemark= '"+SqlStr(oModel.HRemark)+"' Where HItemID="+sItemID, ref ClsPub.sExeReturnInfo);
                //专用于系统编码的编码修改
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+ MvarItemKey+"','"+SqlStr(oModel.HNumber)+".','"+SqlStr(HOldNumber)+".'" ,ref ClsPub. sExeReturnInfo);
                // Marks the parent now stored in oModel, after the number change. A row that was
                // the parent before this edit keeps its HEndflag.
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
        /// <summary>
        /// Returns true when a row other than sItemID has number sCode and HStopflag=0, and copies
        /// the first such row's HItemID over oModel.HItemID. Returns false, leaving the model
        /// unchanged, when no row matches.
        /// </summary>
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try {
                System.Data.DataSet ObjDs;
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
