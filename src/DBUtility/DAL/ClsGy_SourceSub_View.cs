/*
 * Loads one production sub-resource into the public omodel. It can be found by ID, by code, by
 * material through the view h_v_Sc_GetSource, or at random within a department. Every lookup
 * returns false when nothing matches; otherwise it passes the DataSet to GetInfo, which builds a
 * new model from the first row. Query errors are rethrown unchanged. SQLName lists the active
 * sub-resources ordered by HItemID for selection.
 */
using Model;
using DBUtility;
using SQLHelper;
using System;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_SourceSub_View : ClsGy_Base_View
    {
        //生产子资源模型
        public ClsGy_SourceSub_Model omodel = new ClsGy_SourceSub_Model();
        ClsCN oCn = new ClsCN();

        public ClsGy_SourceSub_View()
        {
            MvarReportTitle = "生产子资源设置";
            MvarItemKey = "Gy_SourceSub";
            SQLName = "Select HItemID,HNumber 生产子资源代码,HName 生产子资源 from Gy_SourceSub where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; nothing is released.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        //根据内部标识返回生产子资源视图
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                return this.GetInfo(DS);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        //根据编码返回生产子资源视图
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null code is searched as an empty string, and single quotes are doubled.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'",
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DS);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        public bool GetInfoByMater(long HMaterID)
        {
            try
            {
                // Takes the first row of h_v_Sc_GetSource for the material; with no ORDER BY,
                // which of several matching rows comes back is not fixed. The view must expose
                // every column that GetInfo reads.
                DataSet DS = oCn.RunProcReturn("select top 1 * from h_v_Sc_GetSource where hmaterid=" + HMaterID.ToString() + " ", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DS);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        //根据视图返回模型
        public override bool GetInfo(DataSet DS)//根据视图返回模型
        {
            try
            {
                omodel = new ClsGy_SourceSub_Model();
                // These fields use Convert and direct casts, so a NULL in any numeric or flag
                // column makes Convert.ToInt64 or the Boolean cast throw InvalidCastException,
                // which is rethrown; NULL text columns become empty strings instead.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HProcID = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcID"]);
                omodel.HSourceID = Convert.ToInt64(DS.Tables[0].Rows[0]["HSourceID"]);
                omodel.HCenterID = Convert.ToInt64(DS.Tables[0].Rows[0]["HCenterID"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HType = DS.Tables[0].Rows[0]["HType"].ToString().Trim();
                omodel.HEquipFileID_K3 = Convert.ToInt64(DS.Tables[0].Rows[0]["HEquipFileID_K3"]);

                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        public bool GetInfoByDept(long HDeptID)
        {
            try
            {
                // Joins sub-resources to their work center and to the department view, keeps those
                // whose center belongs to HDeptID, and uses ORDER BY newid() so TOP 1 picks a
                // random match; repeated calls can therefore return different sub-resources.
                DataSet DS = oCn.RunProcReturn("select top 1 s.* from  Gy_SourceSub s inner join Gy_WorkCenter c on s.HCenterID=c.HItemID " +
                    " inner join h_v_K3_Department d on c.HDeptID=d.HItemID Where c.HDeptID=" + HDeptID.ToString() + "" +
                     "  Order by newid()", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Checks for a null DataSet as well as for zero rows before calling GetInfo.
                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                return this.GetInfo(DS);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
