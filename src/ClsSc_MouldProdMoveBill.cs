/*
 * Loads and creates mould transfer bills stored in Sc_MouldStockBillMain and Sc_MouldStockBillSub.
 * ShowBill fills omodel from the main row and rebuilds DetailColl from the detail rows of one
 * HInterID. AddBill_PDA, in one transaction, deletes any main row with the same HInterID, calls a
 * procedure that inserts the details, then inserts a new main row. Add1 sums the used life
 * recorded for one material. get_MouldProdMoveInfoByBarCode turns the first row of a barcode
 * lookup into a detail object. On failure the write rolls back and rethrows, while the lookups
 * return -1 or null.
 */
using System;
using System.Data;
using Pub_Control;
using Pub_Class;

using Model;
using DBUtility;
using SQLHelper;
using System.Collections.Generic;

namespace DAL
{
	/// <summary>
	/// 模具调拨单
	/// </summary>
	public class ClsSc_MouldProdMoveBill : ClsXt_BaseBill
	{
	    /// <summary>
	    /// Declared with new, so these fields hide the base-class members of the same name; code
	    /// holding this object as ClsXt_BaseBill sees the base fields instead.
	    /// </summary>
	    new public ClsSc_MouldProdMoveBillMain omodel = new ClsSc_MouldProdMoveBillMain();
        new public List<ClsSc_MouldProdMoveBillSub> DetailColl = new List<ClsSc_MouldProdMoveBillSub>();

		public ClsSc_MouldProdMoveBill()
		{
			// Details and header live in the Sc_MouldStockBill tables, which the queries below
			// name directly.
			MvarItemKeySub ="Sc_MouldStockBillSub";
			MvarItemKeySub2="";
			MvarItemKeySub3="";
			MvarItemKeySub4="";
			MvarItemKey ="Sc_MouldStockBillMain";
			MvarReportTitle="模具调拨单";
            // Written into HBillType of the main row by AddBill_PDA.
            BillType = "3814";  //这个属性表示节点·
            HBillSubType = "3814";  //这个属性表示单据所属类别 
		}

		/// <summary>
		/// Only drops the detail list reference; nothing else is released.
		/// </summary>
		~ClsSc_MouldProdMoveBill()
		{
            DetailColl = null;
		}

		private static string SqlStr(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		public override bool ShowBill(Int64 lngBillKey,ref string sReturn)
		{
            
			try
			{
                // Header lookup by HInterID; when no row matches, sReturn carries the not-found
                // message and the method returns false without touching omodel or DetailColl.
                DataSet Ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
		        // Numeric, date and flag columns go through ClsPub converters, while the audit
		        // name and date columns are kept as trimmed text.
		        omodel.HYear=ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod=ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
				omodel.HBillType=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
				omodel.HBillSubType=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
				omodel.HInterID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
				omodel.HDate=ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
				omodel.HBillNo=Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				omodel.HBillStatus=ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HCheckItemNowID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
				omodel.HCheckItemNextID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
				omodel.HCheckFlowID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
				omodel.HRemark=Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HBackDate=Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker=Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate=Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker=Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HMaker=Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate=Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate=Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater=Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HCloseDate=Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan=Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HCloseType=ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				omodel.HSupID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
				omodel.HWHID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HWHID"]);
				omodel.HSCWHID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HSCWHID"]);
				omodel.HEmpID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HKeeperID"]);
				omodel.HDeptID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
				omodel.HExplanation=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
				omodel.HInnerBillNo=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
				omodel.HRedBlueFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HRedBlueFlag"]);

				// Reuses Ds for the detail query, so the header DataSet is no longer reachable
				// after this line.
				Ds=oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID="+lngBillKey.ToString(),"Sc_MouldStockBillSub");
                // Cleared before filling, so calling ShowBill twice does not append the first
                // bill's lines again.
                DetailColl.Clear();
				for( int tRow=0;tRow <Ds.Tables[0].Rows.Count;tRow ++)
				{
					ClsSc_MouldProdMoveBillSub Detail1=new ClsSc_MouldProdMoveBillSub();
					Detail1.HInterID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HInterID"]);
				    Detail1.HEntryID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HEntryID"]);
				    Detail1.HSourceInterID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HSourceInterID"]);
					Detail1.HSourceEntryID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HSourceEntryID"]);
					Detail1.HSourceBillType=Ds.Tables[0].Rows[tRow]["HSourceBillType"].ToString().Trim();
					Detail1.HSourceBillNo=Ds.Tables[0].Rows[tRow]["HSourceBillNo"].ToString().Trim();
				    Detail1.HRelationQty=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HRelationQty"]);
				    Detail1.HRelationMoney=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HRelationMoney"]);
					Detail1.HCloseMan=ClsPub.isStrNull(Ds.Tables[0].Rows[tRow]["HCloseMan"]);
					Detail1.HCloseType=ClsPub.isBool(Ds.Tables[0].Rows[tRow]["HCloseType"]);
					Detail1.HEntryCloseDate=ClsPub.isDate(Ds.Tables[0].Rows[tRow]["HEntryCloseDate"]);
					Detail1.HRemark=Ds.Tables[0].Rows[tRow]["HRemark"].ToString().Trim();
					Detail1.HMaterID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HMaterID"]);
					Detail1.HPropertyID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HPropertyID"]);
					Detail1.HSecUnitID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HSecUnitID"]);
					Detail1.HSecUnitRate=ClsPub.isSingle(Ds.Tables[0].Rows[tRow]["HSecUnitRate"]);
					Detail1.HUnitID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HUnitID"]);
					Detail1.HQtyMust=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HQtyMust"]);
					Detail1.HQty=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HQty"]);
					Detail1.HPrice=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HPrice"]);
					Detail1.HMoney=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HMoney"]);
					Detail1.HWHID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HWHID"]);
					Detail1.HSCWHID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HSCWHID"]);
					Detail1.HSPID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HSPID"]);
					Detail1.HSCSPID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HSCSPID"]);
					Detail1.HSPGroupID=ClsPub.isLong(Ds.Tables[0].Rows[tRow]["HSPGroupID"]);
					Detail1.HBatchNo=ClsPub.isStrNull(Ds.Tables[0].Rows[tRow]["HBatchNo"]);
					Detail1.HDesignLife=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HDesignLife"]);
					Detail1.HLeaveLife=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HLeaveLife"]);
					Detail1.HUseLife=ClsPub.isDoule(Ds.Tables[0].Rows[tRow]["HUseLife"]);
					// One detail object per row, in the order the query returns them.
					DetailColl.Add(Detail1);
				}
                sReturn = "显示单据成功！"; 
                return true;
			}
			catch(Exception error)
			{
                // The message is stored in sReturn before rethrowing, so a caller that catches
                // still sees the text.
                sReturn = error.Message;
				throw(error);
			}
		}

        //获取某模具 已使用寿命
        public Int64 Add1(Int64 HMould)
        {
            try
            {
                // Sums HUseLIfe over every detail row for this material across all bills, not just
                // the current one.
                DataSet Ds = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (Ds.Tables[0].Rows.Count == 0)
                {                
                    return 0;
                }
                return ClsPub.isLong(Ds.Tables[0].Rows[0]["sHUseLife"]);

            }
            catch (Exception)
            {                
                // Any failure returns -1, which callers can tell apart from a real total of zero.
                return -1;
            }
        }

        //新增单据  PDA
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                // Deleting first lets the same HInterID be submitted again without a duplicate
                // header; the delete rolls back if a later step fails.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                //插入子表
                oCn.RunProc("EXEC h_p_Sc_MouldProdMoveBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'"); 

                //插入主表
                oCn.RunProc("INSERT INTO Sc_MouldStockBillMain (HInterID,HBillNo,HBillType,HDate ,HDeptID ,HKeeperID,HManagerID,HBillerID ) VALUES ("
                        + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + BillType + "',convert(varchar(10),getdate(),120),"
                       + omodel.HDeptID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HBillerID.ToString()
                       + ")");

                // Set before Commit; if Commit throws, the catch replaces it with the error
                // message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();

                throw (error);
            }
        }

        //根据模组条码取得 模组信息(比如金额·价格·数量)
        public ClsSc_MouldProdMoveBillSub get_MouldProdMoveInfoByBarCode(string sBarCode)
        {
            try
            {
                ClsSc_MouldProdMoveBillSub Detail1 = new ClsSc_MouldProdMoveBillSub();
                // The barcode is quote-escaped before being placed in the procedure call, and the
                // result table is named xt_xtgnb.
                DataSet Ds = oCn.RunProcReturn("exec h_p_Sc_MouldProdMoveInfoByBarCode '" + SqlStr(sBarCode) + "'", "xt_xtgnb",ref ClsPub.sExeReturnInfo);
                // A null DataSet or an empty first table both give null.
                if (Ds == null || Ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                // The procedure's HAmount column fills HMoney; only money, price, quantity, batch,
                // material and the barcode are set.
                Detail1.HMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HAmount"]);
                Detail1.HPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPrice"]);
                Detail1.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]); //送货数量
                Detail1.HBarCode = sBarCode;
                Detail1.HBatchNo = Ds.Tables[0].Rows[0]["HBatchNo"].ToString();
                Detail1.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
          
                return Detail1;
            }
            catch (Exception error)
            {

                // Errors are appended to the shared ClsPub.sExeReturnInfo, and null is returned,
                // so null means either no match or a failure.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + error.Message;

                return null;
            }

        }

	}
}
