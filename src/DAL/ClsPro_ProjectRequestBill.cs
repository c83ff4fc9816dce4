/*
 * Reads, inserts and updates the header record of a project request bill (bill type 4701) in
 * Pro_ProjectRequestBillMain, using the inherited oCn connection and the shared ClsPub helpers.
 * The public omodel field is the single place data passes through: callers fill it before AddBill
 * or ModifyBill, and ShowBill fills it from the database row. Both write methods build one SQL
 * statement by concatenation and run it inside a transaction on oCn, so they commit or roll back
 * as a unit. Failures put the exception message into sReturn and rethrow, so callers get both the
 * message and the exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using SQLHelper;
using DBUtility;
using Pub_Class;
namespace DAL
{
     /// <summary>
     /// Bill class for project requests, filling in the table names and bill type that the
     /// inherited ClsXt_BaseBill fields hold.
     /// </summary>
     public class ClsPro_ProjectRequestBill:ClsXt_BaseBill
     {
          /// <summary>
          /// Header values exchanged with callers; AddBill and ModifyBill read it, and ShowBill
          /// overwrites it field by field.
          /// </summary>
          public Model.ClsPro_ProjectRequestBillMain omodel=new Model.ClsPro_ProjectRequestBillMain(); 
          /// <summary>
          /// List for detail rows of Pro_ProjectRequestBillSub; none of the methods here reads or
          /// fills it.
          /// </summary>
          public List<Model.ClsPro_ProjectRequestBillSub>  DetailColl=new List<Model.ClsPro_ProjectRequestBillSub>();
          /// <summary>
          /// Sets inherited fields to the main and detail table names and the bill type code
          /// "4701", which AddBill writes into HBillType and passes to CreateBillID.
          /// </summary>
          public ClsPro_ProjectRequestBill()
          {
               MvarItemKeySub="Pro_ProjectRequestBillSub";
               MvarItemKeySub2="";
               MvarItemKeySub3="";
               MvarItemKeySub4="";
               MvarItemKey="Pro_ProjectRequestBillMain";
               MvarReportTitle="立项申请单";
               BillType ="4701";

          }
          /// <summary>
          /// Runs when the garbage collector finalizes the object and only drops the reference to
          /// the detail list.
          /// </summary>
          ~ClsPro_ProjectRequestBill()
          {
               DetailColl= null;

          }
          /// <summary>
          /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. O'Neil
          /// becomes O''Neil; null becomes an empty string.
          /// </summary>
          private static string SqlText(string value)
          {
               return value == null ? "" : value.Replace("'", "''");
          }
          #region  修改单据数据
          /// <summary>
          /// Overwrites every editable header column of the row whose HInterID equals lngBillKey,
          /// using the current omodel values, then calls DeleteRelation for the same key in the
          /// same transaction.
          /// </summary>
          public override bool ModifyBill(long lngBillKey,ref string sReturn)
          {
               try
               {
                    // Both the UPDATE and DeleteRelation run under this transaction, so a failure
                    // in either undoes the other.
                    oCn.BeginTran();
                    // Dates are written with ToShortDateString, so their text follows the current
                    // culture's short date pattern; numeric fields are concatenated unquoted and
                    // string fields go through SqlText.
                    string strHeadSql="UpDate Pro_ProjectRequestBillMain set  " +
                         " HDate = '"+omodel.HDate.ToShortDateString() +"',"+
						" HProjectNo = '"+SqlText(omodel.HProjectNo) +"',"+
						" HProjectName = '"+SqlText(omodel.HProjectName) +"',"+
						" HProjectMoney ="+omodel.HProjectMoney.ToString() +","+
						" HDeptID ="+omodel.HDeptID.ToString() +","+
						" HDeptNumber ='"+SqlText(omodel.HDeptNumber) +"',"+
						" HPlanBeginDate = '"+omodel.HPlanBeginDate.ToShortDateString() +"',"+
						" HPlanEndDate = '"+omodel.HPlanEndDate.ToShortDateString() +"',"+
						" HEmpID ="+omodel.HEmpID.ToString() +","+
						" HEmpNumber ='"+SqlText(omodel.HEmpNumber) +"',"+
						" HManagerID ="+omodel.HManagerID.ToString() +","+
						" HManagerNumber ='"+SqlText(omodel.HManagerNumber) +"',"+
						" HArtManagerID ="+omodel.HArtManagerID.ToString() +","+
						" HArtManagerNumber ='"+SqlText(omodel.HArtManagerNumber) +"',"+
						" HExplanation = '"+SqlText(omodel.HExplanation) +"',"+
						" HAnalyse = '"+SqlText(omodel.HAnalyse) +"',"+
						" HKeyAolve = '"+SqlText(omodel.HKeyAolve) +"',"+
						" HPlanResult = '"+SqlText(omodel.HPlanResult) +"',"+
						" HAdvice = '"+SqlText(omodel.HAdvice) +"',"+
						" HFileQty = "+omodel.HFileQty.ToString() +
						",HRemark='"+ SqlText(omodel.HRemark) + 
						"',HYear="+omodel.HYear.ToString()+ 
						",HPeriod="+omodel.HPeriod.ToString()+
						",HUpDater='"+SqlText(omodel.HUpDater)+"',HUpDateDate='"+SqlText(omodel.HUpDateDate)+"'"+
						" where HInterID="+lngBillKey;
					oCn.RunProc(strHeadSql);
					// Runs after the header update and before Commit; if it throws, the catch
					// block rolls back the update too.
					DeleteRelation(ref sReturn, lngBillKey);
                    sReturn="修改单据成功！";
                    oCn.Commit();
                    return true;
               }
               catch (Exception oerr)
               {
                    // Keeps the error text for the caller, rolls back the open transaction, then
                    // rethrows, so the method never returns false.
                    sReturn=oerr.Message;
                    oCn.RollBack();
                    throw oerr;

               }

          }
          #endregion
          #region 新增单据数据
          /// <summary>
          /// Inserts a new header row from omodel; the maker is the current user name and the make
          /// date is the database server's getdate().
          /// </summary>
          public override bool AddBill(ref  string sReturn)
          {
               try
               {
                    // The new HInterID comes from ClsPub.CreateBillID for this bill type and is
                    // obtained before the transaction begins, so a later rollback does not undo
                    // that call.
                    omodel.HInterID=ClsPub.CreateBillID(BillType,ref ClsPub.sExeReturnInfo);
                    oCn.BeginTran();
                    // Columns and values are matched by position: 29 columns, 29 values, so adding
                    // a field means inserting it at the same place in both lists.
                    string strHeadSql="Insert Into Pro_ProjectRequestBillMain " +
                         "(HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HProjectNo,HProjectName,HProjectMoney,HDeptID,HDeptNumber,HManagerID,HManagerNumber,HArtManagerID,HArtManagerNumber,HPlanBeginDate,HPlanEndDate,HEmpID,HEmpNumber,HExplanation,HAnalyse,HKeyAolve,HPlanResult,HAdvice,HFileQty,HInnerBillNo,HRemark) "+
                         " values(" +
                         "'"+BillType +"'," +
                         omodel.HInterID.ToString() +
						 ",'"+SqlText(omodel.HBillNo) +
						 "','"+omodel.HDate.ToShortDateString()  +
						 "',"+omodel.HYear.ToString()  +
						 ","+omodel.HPeriod.ToString()  +
						 ",'"+SqlText(ClsPub.CurUserName)  +"'"+
						 ",getdate()"+
						 ",'"+SqlText(omodel.HProjectNo)  +"'"+
						 ",'"+SqlText(omodel.HProjectName)  +"'"+
						 ","+omodel.HProjectMoney.ToString()  +
						 ","+omodel.HDeptID.ToString()  +
						 ",'"+SqlText(omodel.HDeptNumber)  +"'"+
						 ","+omodel.HManagerID.ToString()  +
						 ",'"+SqlText(omodel.HManagerNumber)  +"'"+
						 ","+omodel.HArtManagerID.ToString()  +
						 ",'"+SqlText(omodel.HArtManagerNumber)  +"'"+
						 ",'"+omodel.HPlanBeginDate.ToShortDateString() +"'" +
						 ",'"+omodel.HPlanEndDate.ToShortDateString() +"'" +
						 ","+omodel.HEmpID.ToString() +
						 ",'"+SqlText(omodel.HEmpNumber) +"'"+
						 ",'"+SqlText(omodel.HExplanation) +"'"+
						 ",'"+SqlText(omodel.HAnalyse) +"'"+
						 ",'"+SqlText(omodel.HKeyAolve) +"'"+
						 ",'"+SqlText(omodel.HPlanResult) +"'"+
						 ",'"+SqlText(omodel.HAdvice) +"'"+
						 ","+omodel.HFileQty.ToString() +
						 ",'"+SqlText(omodel.HInnerBillNo) +"'"+
						 ",'"+SqlText(omodel.HRemark) +"'"+
						 ") ";
                    oCn.RunProc(strHeadSql);


                    sReturn="新增单据成功！";
                    oCn.Commit();
                    return true;
               }
               catch (Exception oerr)
               {
                    sReturn=oerr.Message;
                    // Rolls back the insert and rethrows after storing the message in sReturn.
                    oCn.RollBack();
                    throw oerr;

               }

          }
          #endregion
          #region  显示单据头
          /// <summary>
          /// Loads the header row for lngBillKey into omodel; returns false with a message when no
          /// row matches, and true once every field is copied.
          /// </summary>
          public override bool ShowBill(long lngBillKey, ref  string sReturn)
          {
               try
               {
                    DataSet ods=oCn.RunProcReturn("Select * from Pro_ProjectRequestBillMain Where HInterID="+lngBillKey.ToString(),"Pro_ProjectRequestBillMain");
                    // Zero rows means the key does not exist; omodel is left unchanged in that
                    // case.
                    if (ods.Tables[0].Rows.Count==0)
                    {
                         sReturn="单据未找到！";
                         return false;
                    }
				// Only the first row is read, since HInterID selects a single bill; typed fields
				// go through the ClsPub converters.
				omodel.HInterID=ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
				omodel.HBillNo=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillNo"]);
				omodel.HDate=ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
				omodel.HYear=ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod=ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
				omodel.HRemark=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRemark"]);
				omodel.HProjectNo=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HProjectNo"]);
				omodel.HProjectName=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HProjectName"]);
				omodel.HProjectMoney=ClsPub.isDoule(ods.Tables[0].Rows[0]["HProjectMoney"]);
				omodel.HDeptID=ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
				omodel.HDeptNumber=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDeptNumber"]);
				omodel.HEmpID=ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
				omodel.HEmpNumber=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HEmpNumber"]);
				omodel.HManagerID=ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"]);
				omodel.HManagerNumber=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HManagerNumber"]);
				omodel.HArtManagerID=ClsPub.isLong(ods.Tables[0].Rows[0]["HArtManagerID"]);
				omodel.HArtManagerNumber=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HArtManagerNumber"]);
				omodel.HPlanBeginDate=ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanBeginDate"]);
				omodel.HPlanEndDate=ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanEndDate"]);
				omodel.HExplanation=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
				omodel.HAnalyse=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HAnalyse"]);
				omodel.HKeyAolve=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HKeyAolve"]);
				omodel.HPlanResult=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HPlanResult"]);
				omodel.HAdvice=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HAdvice"]);
				omodel.HFileQty=ClsPub.isLong(ods.Tables[0].Rows[0]["HFileQty"]);
				// Audit columns are kept as trimmed text, and a database null becomes an empty
				// string through DBNull's ToString.
				omodel.HMaker=ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate=ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate=ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater=ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HBackDate=ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker=ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate=ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker=ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HCloseDate=ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan=ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HDeleteDate=ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan=ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				

                    sReturn="显示单据成功！";
                    return true;
               }
               catch (Exception oerr)
               {
                    // Reports the error text and rethrows; no transaction is open here, so nothing
                    // is rolled back.
                    sReturn=oerr.Message;
                    throw oerr;

               }
          }
          #endregion
     }
}
