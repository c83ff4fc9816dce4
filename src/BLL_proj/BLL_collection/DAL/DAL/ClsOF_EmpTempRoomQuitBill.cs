/*
 * Loads one stored bill by its internal ID into memory, as a header model built from the single
 * matching row of OF_EmpTempRoomQuitBillMain and a detail list built from every row of
 * OF_EmpTempRoomQuitBillSub with the same HInterID. The class inherits the connection oCn and the
 * table-key and bill-type properties from ClsXt_BaseBill. ShowBill queries the header first and
 * touches the detail list only after a header row is found, so both parts are refreshed together.
 * Callers read the result from omodel and DetailColl after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
   /// <summary>
   /// An instance holds at most one loaded bill; each successful ShowBill call reassigns the header
   /// fields and replaces the detail rows.
   /// </summary>
   public class ClsOF_EmpTempRoomQuitBill:ClsXt_BaseBill
    {
       /// <summary>
       /// Header of the loaded bill; ShowBill reuses this object and assigns its fields in place
       /// rather than creating a new one.
       /// </summary>
       public Model.ClsOF_EmpTempRoomQuitBillMain omodel = new ClsOF_EmpTempRoomQuitBillMain();
       /// <summary>
       /// Detail rows of the loaded bill, one object per sub-table row in query order; filled only
       /// by ShowBill.
       /// </summary>
       public List<ClsOF_EmpTempRoomQuitBillSub> DetailColl = new List<ClsOF_EmpTempRoomQuitBillSub>();
       /// <summary>
       /// Records the main and sub table names, which are the same tables ShowBill queries. It
       /// leaves the three extra sub-table keys empty and sets the report title. Bill type and
       /// subtype both get the same code.
       /// </summary>
       public ClsOF_EmpTempRoomQuitBill()
       {
            MvarItemKeySub ="OF_EmpTempRoomQuitBillSub";
            MvarItemKeySub2 ="";
            MvarItemKeySub3 ="";
            MvarItemKeySub4 ="";
            MvarItemKey ="OF_EmpTempRoomQuitBillMain";
            MvarReportTitle = "临时入住退房表";
            this.BillType = "7823";
            this.HBillSubType = "7823";
       }
       ~ClsOF_EmpTempRoomQuitBill()
       {
           this.DetailColl = null;
       }

       public override bool ShowBill(long lngBillKey, ref string sReturn)
       {
           DataSet ods;
           string sqlText = "";
           try
           {
               // The numeric key is appended straight into the statement, so lngBillKey 1001 gives
               // "Select * from OF_EmpTempRoomQuitBillMain Where HInterID=1001".
               sqlText = "Select * from OF_EmpTempRoomQuitBillMain Where HInterID=" + lngBillKey.ToString();
               ods = ((ClsSqlHelper)oCn).RunProcReturn(sqlText, "OF_EmpTempRoomQuitBillMain");
               // With no header row the method returns false with a message and leaves omodel and
               // DetailColl exactly as an earlier call left them.
               if (ods.Tables[0].Rows.Count == 0)
               {
                   sReturn = "单据未找到！";
                   return false;
               }
               //表头付值
               this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
               // Only row 0 of the result is read, since HInterID identifies a single header.
               this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
               this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
               this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
               this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
               this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
               // Columns copied with ToString().Trim() become an empty string when the database
               // value is DBNull; the other columns go through the ClsPub converters instead.
               this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
               this.omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
               this.omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
               this.omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
               this.omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
               this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
               this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
               this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
               this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
               this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
               this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
               this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
               this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
               this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
               this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
               this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
               this.omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
               this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
               this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
               this.omodel.HManagerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
               this.omodel.HKeepID = ClsPub.isLong(ods.Tables[0].Rows[0]["HKeepID"]);
               this.omodel.HRequestNote = ods.Tables[0].Rows[0]["HRequestNote"].ToString().Trim();
               this.omodel.HMainSourceBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMainSourceBillType"]);
               this.omodel.HMainSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainSourceInterID"]);
               this.omodel.HMainSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainSourceEntryID"]);
               this.omodel.HMainSourceBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMainSourceBillNo"]);
               //单据体付值
               sqlText = "Select * from OF_EmpTempRoomQuitBillSub Where HInterID=" + lngBillKey.ToString();
               ods = ((ClsSqlHelper)oCn).RunProcReturn(sqlText, "OF_EmpTempRoomQuitBillSub");
               // Clearing happens only after the header was found. If the sub table has no rows
               // for this ID, the list stays empty and the method still returns true.
               this.DetailColl.Clear();
               ClsOF_EmpTempRoomQuitBillSub onesub;
               // Each sub-table row becomes a new object appended in result order, so DetailColl
               // index i matches row i of the query.
               for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
               {
                   onesub = new ClsOF_EmpTempRoomQuitBillSub();
                   onesub.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);//内码，根据单据类型跟据据规则自动生成的9位长数字
                   onesub.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);//条目内码，单据体每行的唯一表示
                   onesub.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);//来源单内码
                   onesub.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);//来源单条目内码
                   onesub.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();//来源单据类型
                   onesub.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();//来源单据编号
                   onesub.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);//本次关联数量
                   onesub.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);//本次关联金额
                   onesub.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);//关闭人
                   onesub.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);//行关闭，1表示已关闭，0表示尚未关闭
                   onesub.HEntryCloseDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HEntryCloseDate"]);//行关闭日期
                   onesub.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();//备注
                   onesub.HEmpName = ods.Tables[0].Rows[i]["HEmpName"].ToString().Trim();
                   onesub.HCompName = ods.Tables[0].Rows[i]["HCompName"].ToString().Trim();
                   onesub.HLinkPhone = ods.Tables[0].Rows[i]["HLinkPhone"].ToString().Trim();
                   onesub.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[i]["HDeptID"]);
                   onesub.HBuildingID = ClsPub.isLong(ods.Tables[0].Rows[i]["HBuildingID"]);
                   onesub.HHouseTypeID = ClsPub.isLong(ods.Tables[0].Rows[i]["HHouseTypeID"]);
                   onesub.HDormID = ClsPub.isLong(ods.Tables[0].Rows[i]["HDormID"]);
                   this.DetailColl.Add(onesub);
               }
               // A success message is set on the success path, alongside the true return.
               sReturn = "显示单据成功！";

               return true;
           }
           catch (Exception ex)
           {
               // sReturn is assigned before rethrowing, so a caller that catches the exception can
               // also read the message from its ref argument.
               sReturn = ex.Message;
               throw ex;
           }
       }
    }
}
