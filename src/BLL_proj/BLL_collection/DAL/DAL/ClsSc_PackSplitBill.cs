/*
 * Reads, creates and queries one kind of bill stored in a header table Sc_PackSplitBillMain and a
 * detail table Sc_PackSplitBillSub, joined by HInterID. ShowBill loads a stored header and its
 * rows into omodel and DetailColl. AddBill_PDA takes a header model from the caller and runs two
 * statements inside one transaction on the inherited connection oCn: it sets HStatus to 1 on the
 * detail rows already carrying that HInterID, then inserts the header. GetInfoByID_View returns
 * detail rows from the view h_v_Sc_PackSplitBillSub for one ID plus a caller-supplied condition.
 * Text values written by AddBill_PDA go through SqlText first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DBUtility;
using Model;
using Pub_Class;
using System.Windows.Forms;

namespace DAL
{
   /// <summary>
   /// An instance holds at most one loaded bill in omodel and DetailColl. AddBill_PDA works only
   /// from its parameter and leaves these fields untouched.
   /// </summary>
   public class ClsSc_PackSplitBill:ClsXt_BaseBill
    {
       /// <summary>
       /// Header of the bill loaded by ShowBill, reused and reassigned field by field.
       /// AddBill_PDA's parameter of the same name hides this field inside that method.
       /// </summary>
       public Model.ClsSc_PackSplitBillMain omodel = new ClsSc_PackSplitBillMain();
       /// <summary>
       /// Detail rows loaded by ShowBill, one object per Sc_PackSplitBillSub row; cleared and
       /// refilled on each successful load.
       /// </summary>
       public List<ClsSc_PackSplitBillSub> DetailColl = new List<ClsSc_PackSplitBillSub>();
       /// <summary>
       /// Sets the main and sub table names queried in ShowBill, leaves the extra sub-table keys
       /// empty, and sets the report title and one code for bill type and subtype. AddBill_PDA
       /// writes BillType and HBillSubType from here into the new header row, so these values
       /// decide what is stored.
       /// </summary>
       public ClsSc_PackSplitBill()
       {
            MvarItemKeySub ="Sc_PackSplitBillSub";
            MvarItemKeySub2 ="";
            MvarItemKeySub3 ="";
            MvarItemKeySub4 ="";
            MvarItemKey ="Sc_PackSplitBillMain";
            MvarReportTitle = "生产拆包单";
            this.BillType = "3784";
            this.HBillSubType = "3784";
       }
       ~ClsSc_PackSplitBill()
       {
           this.DetailColl = null;
       }

       public override bool ShowBill(long lngBillKey, ref string sReturn)
       {
           DataSet ods;
           string sqlText = "";
           try
           {
               // lngBillKey 42 yields "Select * from Sc_PackSplitBillMain Where HInterID=42".
               sqlText = "Select * from Sc_PackSplitBillMain Where HInterID=" + lngBillKey.ToString();
               ods = ((ClsSqlHelper)oCn).RunProcReturn(sqlText, "Sc_PackSplitBillMain");
               // A missing header returns false without clearing DetailColl, so rows from any
               // earlier load remain.
               if (ods.Tables[0].Rows.Count == 0)
               {
                   sReturn = "单据未找到！";
                   return false;
               }
               //表头付值
               this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
               // Only the first row is read, as one HInterID identifies one header.
               this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
               this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
               this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
               this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
               this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
               // Columns read through ToString().Trim() turn DBNull into an empty string.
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
               this.omodel.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HICMOInterID"]);
               this.omodel.HICMOBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HICMOBillNo"]);
               this.omodel.HBarCode_Pack = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBarCode_Pack"]);
               this.omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
               this.omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
               //单据体付值
               sqlText = "Select * from Sc_PackSplitBillSub Where HInterID=" + lngBillKey.ToString();
               ods = ((ClsSqlHelper)oCn).RunProcReturn(sqlText, "Sc_PackSplitBillSub");
               // The list is cleared only once the header exists. An ID with a header but no
               // detail rows ends with an empty list and a true result.
               this.DetailColl.Clear();
               ClsSc_PackSplitBillSub onesub;
               // One new object per row, appended in query order, copying the shared source-link
               // columns and then the material, quantity, equipment, worker, scan and barcode
               // columns.
               for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
               {
                   onesub = new ClsSc_PackSplitBillSub();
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
                   onesub.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HMaterID"]);
                   onesub.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[i]["HUnitID"]);
                   onesub.HQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty"]);
                   onesub.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceID"]);
                   onesub.HEquipID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEquipID"]);
                   onesub.HGroupID = ClsPub.isLong(ods.Tables[0].Rows[i]["HGroupID"]);
                   onesub.HWorkerID = ClsPub.isLong(ods.Tables[0].Rows[i]["HWorkerID"]);
                   onesub.HScanDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HScanDate"]);
                   onesub.HBarCode = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HBarCode"]);
                   onesub.HBarCode_Pack = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HBarCode_Pack"]);
                   this.DetailColl.Add(onesub);
               }
               sReturn = "显示单据成功！";

               return true;
           }
           catch (Exception ex)
           {
               // The message goes into the ref argument before the exception is rethrown, so the
               // caller sees it either way.
               sReturn = ex.Message;
               throw ex;
           }
       }

       //新增单据PDA
       public bool AddBill_PDA(ClsSc_PackSplitBillMain omodel, ref string sReturn)
       {
           // Runs the status update and the header insert on one transaction. Either both take
           // effect on Commit, or the catch rolls both back. The update uses omodel.HInterID, so
           // the caller must set that ID before calling.
           StringBuilder strSql = new StringBuilder();
           try
           {
               ((ClsSqlHelper)oCn).BeginTran();
               ((ClsSqlHelper)oCn).RunProc("update Sc_PackSplitBillSub set HStatus=1 where HInterID=" + omodel.HInterID.ToString());

               // Only the listed columns are written; status, check and close columns get whatever
               // the table defines for omitted columns.
               strSql.Append("Insert Into Sc_PackSplitBillMain ");
               strSql.Append("  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HICMOInterID,HICMOBillNo,HBarCode_Pack,HMaterID,HUnitID) ");
               strSql.Append(" values(");
               // HBillType and HBillSubType come from this instance, set in the constructor, not
               // from the passed model.
               strSql.Append("'" + SqlText(this.BillType) + "'");
               strSql.Append(",'" + SqlText(this.HBillSubType) + "'");
               // Numeric fields are written unquoted through ToString(); for example HInterID 1005
               // appears as ,1005.
               strSql.Append("," + omodel.HInterID.ToString());
               strSql.Append(",'" + SqlText(omodel.HBillNo) + "'");
               // HDate and HMakeDate both use the database server's getdate(), not any date in the
               // model.
               strSql.Append(",getdate()");
               strSql.Append("," + omodel.HYear.ToString());
               strSql.Append("," + omodel.HPeriod.ToString());
               // Each text value is wrapped in quotes after SqlText. A remark a'b is written as
               // 'a''b', and a null value becomes '' because concatenating null adds nothing.
               strSql.Append(",'" + SqlText(omodel.HRemark) + "'");
               strSql.Append(",'" + SqlText(omodel.HMaker) + "'");
               strSql.Append(",getdate()");
               strSql.Append("," + omodel.HICMOInterID.ToString());
               strSql.Append(",'" + SqlText(omodel.HICMOBillNo) + "'");
               strSql.Append(",'" + SqlText(omodel.HBarCode_Pack) + "'");
               strSql.Append("," + omodel.HMaterID.ToString());
               strSql.Append("," + omodel.HUnitID.ToString());
               strSql.Append(") ");
               ((ClsSqlHelper)oCn).RunProc(strSql.ToString());//写表头

               // The message is set before Commit; if Commit throws, the catch replaces it with
               // the error text.
               sReturn = "新增单据成功！";
               ((ClsSqlHelper)oCn).Commit();
               return true;
           }
           catch (Exception ex)
           {
               // The error text is kept for the caller, the transaction is rolled back and the
               // exception is rethrown, so a failure gives no false return.
               sReturn = ex.Message;
               ((ClsSqlHelper)oCn).RollBack();
               throw ex;
           }
       }

       /// <summary>
       /// Doubles each single quote so the text can sit inside a quoted SQL literal, for example
       /// a'b becomes a''b; null is returned unchanged.
       /// </summary>
       private static string SqlText(string value)
       {
           return value == null ? value : value.Replace("'", "''");
       }

       //GetInfoByID_View
       public DataSet GetInfoByID_View(long HInterID, string sWhere)
       {
           // Returns the view rows for one bill, narrowed by sWhere. sWhere is appended after the
           // ID test, so it must be empty or start with a connective such as "and".
           string sqlText = "";
           try
           {
               // HInterID 7 with sWhere "and HQty>0" gives "Select * from h_v_Sc_PackSplitBillSub
               // Where HInterID=7 and HQty>0".
               sqlText = "Select * from h_v_Sc_PackSplitBillSub Where HInterID=" + HInterID.ToString() + " " + sWhere;
               // The shared static ClsPub.sExeReturnInfo is passed by reference to this overload
               // of RunProcReturn.
               DataSet ods = ((ClsSqlHelper)oCn).RunProcReturn(sqlText, "h_v_Sc_PackSplitBillSub", ref ClsPub.sExeReturnInfo);
               // No rows gives null rather than an empty DataSet, so callers must check for null
               // before reading Tables[0].
               if (ods.Tables[0].Rows.Count == 0) return null;
               return ods;
           }
           catch (Exception ex)
           {
               throw ex;
           }
       }
    }
}
