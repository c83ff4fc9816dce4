/*
 * Loads individual buyers from Gy_SingleBuyer for read-only use. GetInfoByID and GetInfoByNumber
 * each run a select and hand the DataSet to GetInfo, which builds a new omodel from the first row.
 * Both return false when nothing matches, leaving omodel as it was. Exceptions are rethrown to the
 * caller. SQLName gives the list of active buyers for pick lists.
 */
using System;
using System.Data;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 个人买家信息类－－View,只读类
    /// </summary>
    public class ClsGy_SingleBuyer_View : DBUtility.ClsGy_Base_View 
    {
        private ClsCN oCn = new ClsCN();

        public Model.ClsGy_SingleBuyer_Model omodel = new Model.ClsGy_SingleBuyer_Model();

        public ClsGy_SingleBuyer_View()
        {
            // View used when listing buyers for the web.
            ViewNameForWeb = "h_v_Gy_SingleBuyer_ForWeb";
            MvarReportTitle = "个人买家设置";
            MvarItemKey = "Gy_SingleBuyer";
            // Column aliases serve as display headers; only rows with HStopflag=0 are listed, in
            // HItemID order.
            SQLName = "Select HItemID,HNumber 个人买家代码,HName 个人买家 from Gy_SingleBuyer where HStopflag=0 Order by HItemID ";
        }
        ///<summary>
        ///释放资源
        ///</summary>
        public void Dispose()
        {
            // Only suppresses finalization; no connection or other resource is released here.
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            // The ID is embedded inside quotes; with no matching row the method returns false
            // before GetInfo runs.
            try { DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo); if (DS.Tables[0].Rows.Count == 0) return false; return GetInfo(DS); }
            catch (Exception Err) { throw Err; }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            // Quotes in the code are doubled, and null searches for an empty code.
            try { DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo); if (DS.Tables[0].Rows.Count == 0) return false; return GetInfo(DS); }
            catch (Exception Err) { throw Err; }
        }
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A fresh model, so no value from an earlier load survives into this one.
                omodel = new Model.ClsGy_SingleBuyer_Model();
                // Only row 0 is read: if several rows share a number, whichever the database
                // returns first wins.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);                  //内码
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();                 //基础资料编码
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();                     //名称
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();             //助记符
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();       //简写
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);              //父内码
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);                    //级次
                // Direct bool casts and Convert.ToInt64 throw on DBNull, so HItemID, HParentID,
                // HLevel, HEndFlag, HStopflag, HEmpID, HAge and HAreaUserID must hold values or
                // the load fails with the rethrown error.
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];            //末级标记
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];          //停用标记
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();                 //备注
                omodel.HEmpID = Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpID"]);
                // Text columns go through ToString, which turns DBNull into an empty string, so
                // null text arrives as "".
                omodel.HSex = DS.Tables[0].Rows[0]["HSex"].ToString().Trim();
                omodel.HBirthDay= Pub_Class.ClsPub.isDate(DS.Tables[0].Rows[0]["HBirthDay"]);
                omodel.HAge = Convert.ToInt64(DS.Tables[0].Rows[0]["HAge"]);
                omodel.HLinkPhone = DS.Tables[0].Rows[0]["HLinkPhone"].ToString().Trim();
                omodel.HEmail = DS.Tables[0].Rows[0]["HEmail"].ToString().Trim();
                omodel.HQQ = DS.Tables[0].Rows[0]["HQQ"].ToString().Trim();
                omodel.HIDCard = DS.Tables[0].Rows[0]["HIDCard"].ToString().Trim();
                omodel.HAreaUserID = Convert.ToInt64(DS.Tables[0].Rows[0]["HAreaUserID"]);
                omodel.HBuildingNo = DS.Tables[0].Rows[0]["HBuildingNo"].ToString().Trim();
                omodel.HRoomNo = DS.Tables[0].Rows[0]["HRoomNo"].ToString().Trim();
                omodel.HAddress = DS.Tables[0].Rows[0]["HAddress"].ToString().Trim();
                omodel.HUseFlag = DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();
                return true;
            }
            catch (Exception Err) { throw Err; }
        }
    }
}
