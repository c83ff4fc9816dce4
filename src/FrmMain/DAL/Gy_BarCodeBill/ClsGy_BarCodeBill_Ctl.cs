/*
 * Handles the barcode records in Gy_BarCodeBill: a duplicate-code lookup and a print counter. Each
 * one builds an SQL string and runs it on the single ClsCN connection created in the constructor.
 * SqlStr escapes every text value before it goes into a quoted literal. Set_PrintQty wraps its
 * update in a transaction on that connection, and any failure rolls the transaction back and
 * rethrows.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// BarCodeBill档案信息的增删改等持久性操作
    /// </summary>
    public class ClsGy_BarCodeBill_Ctl : ClsGy_Base_Ctl
    {
        #region 变量定义

        /// <summary>
        /// Each method that writes begins and ends its own transaction on this one connection
        /// before it returns.
        /// </summary>
        private ClsCN oCn;
        //保存模造类
        public ClsGy_BarCodeBill_WMS_Model oModel;

        //保存旧的物料代码
        public string HOldNumber;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函數
        /// </summary>
        public ClsGy_BarCodeBill_Ctl()
		{
            // MvarItemKey is also the table name in HavParentCode's query and the result-table
            // name passed to RunProcReturn.
            MvarItemKey = "Gy_BarCodeBill";
            MvarReportTitle="条码档案设置";
            oCn = new ClsCN();
            oModel = new ClsGy_BarCodeBill_WMS_Model();
		}
        #endregion
        #region 属性
        #endregion

        #region 方法
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Doubling each quote keeps a value such as it's inside its SQL literal as it''s. A
            // null stays null, and concatenating null into the query text gives the empty literal
            // ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 新增、保存记录
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                oCn.Commit();
                return true;
            }
            catch (Exception ae)
            {
                oCn.RollBack();
                throw ae;
            }
        }

        /// <summary>
        /// 对表单进行修改
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.Commit();
                return true;
            }
            catch (Exception ac)
            {
                oCn.RollBack();
                throw ac;
            }
        }

        /// <summary>
        /// 判断代码是否重复
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool HavParentCode(String sCode, Int64 sItemID)
        {
            DataSet MyDs;
            try
            {
                // Looks for another active row (HStopflag=0) with the same code. It skips the row
                // whose ID is sItemID, so a record being edited does not clash with itself.
                MyDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (MyDs.Tables[0].Rows.Count == 0) return false;
                // On a clash, the first match's ID overwrites oModel.HItemID, so the caller can
                // read which record already holds the code.
                oModel.HItemID = Convert.ToInt64(MyDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception eg)
            {
                throw eg;
            }
        }

        public bool Set_PrintQty(string sBarCode)
        {
            try
            {
                oCn.BeginTran();
                // isnull turns a NULL count into 0 before adding, so a barcode never printed
                // before stores 1 after its first print. Every row carrying this barcode is
                // incremented.
                oCn.RunProc("update Gy_BarCodeBill set HPrintQty=isnull(HPrintQty,0)+1 where HBarCode='" + SqlStr(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ae)
            {
                oCn.RollBack();
                throw ae;
            }
            
        }
       #endregion

        
    }
}
