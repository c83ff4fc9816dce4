/*
 * Saves and loads the "other payable" bill: a header row in YF_PayMentOtherBillMain and detail
 * lines in YF_PayMentOtherBillSub, linked by HInterID. Callers fill omodel and DetailColl before
 * AddBill or ModifyBill, and ShowBill fills both from the database. AddBill takes a new ID from
 * ClsPub.CreateBillID and then inserts the header and every line in one transaction. ModifyBill
 * updates the header, calls DeleteRelation and the base DeleteBillSub, and then inserts the lines
 * again from DetailColl. Success sets a message in sReturn and returns true. On failure sReturn
 * gets the exception message, any open transaction is rolled back, and the exception is rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
namespace DAL
{
	/// <summary>
	/// 类名:ClsYF_PayMentOtherBill
	/// 其它应付单
	/// </summary>
	public class ClsYF_PayMentOtherBill:ClsXt_BaseBill
	{
		/// <summary>
		/// Header data shared by all three operations. ShowBill overwrites its fields in place and
		/// does not replace the object.
		/// </summary>
		public Model.ClsYF_PayMentOtherBillMain omodel = new ClsYF_PayMentOtherBillMain();
		/// <summary>
		/// Detail lines in memory. AddBill and ModifyBill write every entry, and ShowBill clears
		/// the list and reloads it.
		/// </summary>
		public List<ClsYF_PayMentOtherBillSub> DetailColl = new List<ClsYF_PayMentOtherBillSub>();
		
		#region 构造函数

		public ClsYF_PayMentOtherBill()
		{
			MvarItemKeySub = "YF_PayMentOtherBillSub";
			MvarItemKeySub2 = "";
			MvarItemKeySub3 = "";
			MvarItemKeySub4 = "";
			MvarItemKey = "YF_PayMentOtherBillMain";
			MvarReportTitle = "其他应付单";
			// The same code is used as the bill type and subtype. AddBill writes both into the
			// header and passes BillType to CreateBillID.
			BillType = "2102";
			HBillSubType = "2102";
		}
		 ~ClsYF_PayMentOtherBill()
		{
			// Drops the reference to the detail list when the object is finalized.
			DetailColl = null;
		}
		#endregion 构造函数

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlStr(string sValue)
		{
			// Doubles single quotes for use inside quoted SQL literals: a'b becomes a''b. Null is
			// returned unchanged.
			return sValue == null ? sValue : sValue.Replace("'", "''");
		}

		#region 新增单据
		///<summary>
		///<para>方法:修改单据            </para>
		///<para>功能:修改一个其他应付单到数据库                </para>
		///<para>参数:long 单据号</para>
		///<para>参数: string 返回信息</para>
		///<para>返回: bool 成功与否        </para>
		///<para>最后修改日期：2009-11-19 </para>  
		///</summary>
		
		public override bool ModifyBill(long lngBillKey,ref string sReturn)
		{
			try
			{
				oCn.BeginTran();
				
				// The header is updated by HInterID, and the current user and the server time are
				// stamped as updater. HAccDate is written with ToShortDateString, which follows
				// the current culture's short date pattern.
				oCn.RunProc("UpDate YF_PayMentOtherBillMain set "
					+"   HBillNo='"+SqlStr(this.omodel.HBillNo)+"'"
					+",HDate='"+this.omodel.HDate+"'"
					+",HYear='"+this.omodel.HYear.ToString()+"'"
					+",HPeriod='"+this.omodel.HPeriod.ToString()+"'"
					+",HRemark='"+SqlStr(this.omodel.HRemark)+"'"
					+",HUpDater='"+ClsPub.CurUserName+"'"
					+",HUpDateDate=getdate()"
					+",HAccDate='"+omodel.HAccDate.ToShortDateString()+"'"
					+",HSupID="+omodel.HSupID.ToString()+""
					+",HCurID="+omodel.HCurID.ToString()+""
					+",HExRate="+omodel.HExRate.ToString()+""
					+",HDeptID="+omodel.HDeptID.ToString()+""
					+",HEmpID="+omodel.HEmpID.ToString()+""
					+",HSumMoney="+omodel.HSumMoney.ToString()+""
					+",HExplanation='"+SqlStr(omodel.HExplanation)+"'"
					+",HInnerBillNo='"+SqlStr(omodel.HInnerBillNo)+"'"
					+" where HInterID="+lngBillKey.ToString()+""
				);
				
				// These two calls must come before the insert loop; otherwise the reinserted lines
				// would sit beside the old ones. Both run inside the transaction, so a failure
				// rolls them back together with the header update.
				DeleteRelation(ref sReturn,lngBillKey);
				
				base.DeleteBillSub(lngBillKey);
				// Forces the header key to the bill being edited, so every inserted line gets
				// lngBillKey even if omodel held a different ID.
				this.omodel.HInterID = lngBillKey;
				foreach(ClsYF_PayMentOtherBillSub o in DetailColl)
				{
					// Each line keeps the HEntryID it already has, with no renumbering. HCloseType
					// is written as 1 or 0 and HEntryCloseDate as a short date string.
					oCn.RunProc("Insert Into YF_PayMentOtherBillSub "
						+"  (HInterID,HEntryID,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationQty,HRelationMoney,HCloseMan,HCloseType,HEntryCloseDate,HRemark) "
						+"  values("+omodel.HInterID.ToString()+","+o.HEntryID.ToString()+","+o.HSourceInterID.ToString()+","+o.HSourceEntryID.ToString()+",'"+SqlStr(o.HSourceBillType)+"','"+SqlStr(o.HSourceBillNo)+"'"
						+", "+o.HRelationQty.ToString()+","+o.HRelationMoney.ToString()+",'"+SqlStr(o.HCloseMan)+"',"+(o.HCloseType ? 1 : 0).ToString()+",'"+o.HEntryCloseDate.ToShortDateString()+"','"+SqlStr(o.HRemark)+"') "
					);
				}

				// The message is set before Commit. If Commit throws, the catch replaces it with
				// the exception text.
				sReturn="修改单据成功！";
				oCn.Commit();
				return true;

			}
			catch (Exception e)
			{
				// No path returns false: every failure ends in a rollback and a rethrow, with the
				// error text also left in sReturn.
				sReturn=e.Message;
				oCn.RollBack();
				throw e;
			}
		}

		///<summary>
		///<para>方法:新增单据            </para>
		///<para>功能:新增一个其他应付单到数据库                </para>
		///<para>参数: string 返回信息</para>
		///<para>返回: bool 成功与否        </para>
		///<para>最后修改日期：2009-11-19 </para>  
		///</summary>
		public override bool AddBill(ref string sReturn)
		{
			try
			{
				//取得单据ID
				
				omodel.HInterID = ClsPub.CreateBillID(BillType,ref ClsPub.sExeReturnInfo);
				
				// CreateBillID runs before BeginTran, and omodel.HInterID keeps the new ID even
				// when the later inserts fail and roll back.
				oCn.BeginTran();//开始事务
				
				// The header takes BillType and HBillSubType from the constructor, the current
				// user as maker, and getdate() as the make date. Numbers are concatenated directly
				// into the SQL text.
				oCn.RunProc("Insert Into YF_PayMentOtherBillMain " 
					+"  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HAccDate,HSupID,HCurID,HExRate,HDeptID,HEmpID,HSumMoney,HExplanation,HInnerBillNo) "
					+"  values('"+BillType+"','"+HBillSubType+"',"+omodel.HInterID.ToString()+",'"+SqlStr(omodel.HBillNo)+"','"+omodel.HDate+"'"
					+", "+omodel.HYear.ToString()+","+omodel.HPeriod.ToString()+",'"+SqlStr(omodel.HRemark)+"','"+ClsPub.CurUserName+"',getdate(),'"+omodel.HAccDate.ToShortDateString()+"',"+omodel.HSupID.ToString()+","+omodel.HCurID.ToString()+","+omodel.HExRate.ToString()+", "+omodel.HDeptID.ToString()+","+omodel.HEmpID.ToString()+","+omodel.HSumMoney.ToString()+",'"+SqlStr(omodel.HExplanation)+"','"+SqlStr(omodel.HInnerBillNo)+"') "
				);
				
				// Every line is inserted under the new HInterID. With an empty DetailColl only the
				// header is written.
				foreach(ClsYF_PayMentOtherBillSub o in DetailColl)
				{
					oCn.RunProc("Insert Into YF_PayMentOtherBillSub "
						+"  (HInterID,HEntryID,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationQty,HRelationMoney,HCloseMan,HCloseType,HEntryCloseDate,HRemark) "
						+"  values("+omodel.HInterID.ToString()+","+o.HEntryID.ToString()+","+o.HSourceInterID.ToString()+","+o.HSourceEntryID.ToString()+",'"+SqlStr(o.HSourceBillType)+"','"+SqlStr(o.HSourceBillNo)+"'"
						+", "+o.HRelationQty.ToString()+","+o.HRelationMoney.ToString()+",'"+SqlStr(o.HCloseMan)+"',"+(o.HCloseType ? 1 : 0).ToString()+",'"+o.HEntryCloseDate.ToShortDateString()+"','"+SqlStr(o.HRemark)+"') "
					);
				}

				// This text is returned only if all the inserts succeeded, and the commit then
				// makes them permanent together.
				sReturn="新增单据成功！";
				oCn.Commit();//提交事务
				return true;

			}
			catch (Exception e)
			{
				sReturn=e.Message;
				oCn.RollBack();//回滚事务
				throw e;
			}
		}

		#endregion 新增单据

		/// <summary>
		/// 显示单据
		/// </summary>
		/// <param name="lngBillKey">单据内码</param>
		/// <param name="sReturn">返回值</param>
		/// <returns>显示结果</returns>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
			try
			{
				// This read runs outside any transaction, so failures here need no rollback.
				DataSet oDs = oCn.RunProcReturn("Select * from YF_PayMentOtherBillMain Where HInterID="+lngBillKey.ToString(),"YF_PayMentOtherBillMain");
			
				// This is the only path in the class that returns false: the header key matched no
				// row.
				if(oDs.Tables[0].Rows.Count == 0)
				{
					sReturn="单据未找到！";
					return false;
				}
				
				// Numeric, date and boolean columns go through ClsPub converters. Many text
				// columns use ToString().Trim(), which turns a DBNull value into an empty string.
				omodel.HYear                        = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod                      = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
				omodel.HBillType                    = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
				omodel.HBillSubType                 = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
				omodel.HInterID                     = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
				omodel.HDate                        = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
				omodel.HBillNo                      = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				omodel.HBillStatus                  = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HCheckItemNowID              = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
				omodel.HCheckItemNextID             = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
				omodel.HCheckFlowID                 = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
				// Audit columns such as check, close and delete dates are kept as trimmed strings,
				// not as date values.
				omodel.HRemark                      = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HBackDate                    = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker                      = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate                   = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker                     = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HMaker                       = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate                    = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate                  = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater                     = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HCloseDate                   = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan                    = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HCloseType                   = ClsPub.isBool(oDs.Tables[0].Rows[0]["HCloseType"]);
				omodel.HDeleteDate                  = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan                   = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				omodel.HAccDate                     = ClsPub.isDate(oDs.Tables[0].Rows[0]["HAccDate"]);
				omodel.HSupID                       = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSupID"]);
				omodel.HCurID                       = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCurID"]);
				omodel.HExRate                      = ClsPub.isSingle(oDs.Tables[0].Rows[0]["HExRate"]);
				omodel.HDeptID                      = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
				omodel.HEmpID                       = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
				omodel.HSumMoney                    = ClsPub.isDoule(oDs.Tables[0].Rows[0]["HSumMoney"]);
				omodel.HExplanation                 = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
				omodel.HInnerBillNo                 = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
				
				/*******************单身参数读取**************/
				DataSet dsYF_PayMentOtherBillSub = oCn.RunProcReturn("Select * from YF_PayMentOtherBillSub Where HInterID="+lngBillKey.ToString(),"YF_PayMentOtherBillSub");
				ClsYF_PayMentOtherBillSub osSub;
				// Clearing first keeps lines from an earlier bill out of the list. Lines are added
				// in the order the database returns them, since the query has no ORDER BY.
				DetailColl.Clear();
				// With zero detail rows the loop does not run and DetailColl stays empty; the bill
				// still loads and returns true.
				for(int i=0;i<dsYF_PayMentOtherBillSub.Tables[0].Rows.Count;i++)
				{
					osSub = new ClsYF_PayMentOtherBillSub();
					osSub.HInterID                      = ClsPub.isLong(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HInterID"]);
					osSub.HEntryID                      = ClsPub.isLong(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HEntryID"]);
					osSub.HSourceInterID                = ClsPub.isLong(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HSourceInterID"]);
					osSub.HSourceEntryID                = ClsPub.isLong(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HSourceEntryID"]);
					osSub.HSourceBillType               = dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					osSub.HSourceBillNo                 = dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					osSub.HRelationQty                  = ClsPub.isDoule(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HRelationQty"]);
					osSub.HRelationMoney                = ClsPub.isDoule(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HRelationMoney"]);
					osSub.HCloseMan                     = ClsPub.isStrNull(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HCloseMan"]);
					osSub.HCloseType                    = ClsPub.isBool(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HCloseType"]);
					osSub.HEntryCloseDate               = ClsPub.isDate(dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HEntryCloseDate"]);
					osSub.HRemark                       = dsYF_PayMentOtherBillSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
					
				DetailColl.Add(osSub);
				}
				
				sReturn="显示单据成功！";
				return true;
			}
			catch(Exception e)
			{
				// The exception text is also copied into sReturn before the rethrow, so callers
				// can show it.
				sReturn=e.Message;
				throw e;
			}
			
		}
		
	}//end class
}//end namespace
