/*
 * Records scanned barcodes against a bill in the table named by MvarItemKey, and checks whether a
 * barcode is already recorded for a bill. Callers fill the public oModel and then call one of the
 * AddNew variants. Each variant opens its own ClsCN, starts a transaction, commits and closes the
 * connection. The work is either an INSERT built from oModel or a stored procedure call with
 * values placed in the SQL text. The Sell and Select variants first read an existing row for the
 * same bill and material, so the new row inherits that row's required quantity and source link.
 * IsBarCode and IsBarCode_Pack return true when no matching row exists.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Policy;
using System.Linq; 
using Pub_Class;
using SQLHelper;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// 层层数据层
    /// </summary>
    [Serializable]
    public class ClsKF_PonderationBillMain_Temp_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region 参数
        /// <summary>
        /// Shared input for every AddNew variant that takes no parameters. AddNew_Sell and
        /// AddNew_Select overwrite its HQtyMust and source fields, so after those calls it holds
        /// values read from the database, not the caller's.
        /// </summary>
        public Model.ClsKF_PonderationBillMain_Temp oModel = new Model.ClsKF_PonderationBillMain_Temp();
        public string HOldNumber;
        #endregion

        #region 构造
        public ClsKF_PonderationBillMain_Temp_Ctl()
        {
            // Table name used by the SELECT and INSERT statements in AddNew, AddNew_Sell and
            // AddNew_Select. IsBarCode and IsBarCode_Pack spell the table name out instead, so
            // changing this key does not reach them.
            MvarItemKey = "KF_PonderationBillMain_Temp";
            MvarReportTitle = "出入库条码临时表";
            oModel = new Model.ClsKF_PonderationBillMain_Temp();
        }
        #endregion

        #region 字符转义
        /// <summary>
        /// Doubles each single quote so a string can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null comes back as null, and concatenating it yields an empty quoted
        /// literal ''.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            // Inserts one row built entirely from oModel inside its own transaction and returns
            // true once it commits. Failures surface as exceptions, never as false.
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();


                // The column list and the Values list both hold 23 entries and must stay in the
                // same order. Numeric fields go in unquoted and string fields are quoted after
                // SqlStr. HMakeDate comes from the server's getdate(), not the client clock.
                cnHelper.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty "
                   + " ,HBarCode,HAddr,HMaker,HMakeDate "
                   + " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo)  "
                   + " Values(" + oModel.HInterID + ",'" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID + "," + oModel.HProcID + "," + oModel.HWhID + "," + oModel.HSCWHID + "," + oModel.HStockPlaceID + "," + oModel.HOutStockPlaceID + "," + oModel.HGroupID + "," + oModel.HQty + "," + oModel.HQtyMust + "," + oModel.HPieceQty + ""
                   + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()"
                   + "," + oModel.HSourceInterID + "," + oModel.HSourceEntryID + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID + "," + oModel.HRelationEntryID + ",'" + SqlStr(oModel.HRelationBillNo) + "')"
                   , ref ClsPub.sExeReturnInfo);

                // Commit must come before CnClose; closing first would end the connection with the
                // transaction still open.
                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                // Rolls back the open transaction before rethrowing, so a failed insert leaves no
                // partial row.
                cnHelper.RollBack();
                throw ex;
            }



        }
        /// <summary>
        /// 新增-独立条码
        /// </summary>
        /// <returns></returns>
        public bool AddNew_More()
        {
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();

                // Arguments are positional and must match the procedure's parameter order:
                // HInterID, HWhID, bill type, barcode, source inter ID, source entry ID, source
                // bill type, maker. Whatever rows are added is decided inside the procedure.
                cnHelper.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add " + oModel.HInterID + "," + oModel.HWhID + ",'" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "'"
                   + "," + oModel.HSourceInterID + "," + oModel.HSourceEntryID + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HMaker) + "'"                    
                    , ref ClsPub.sExeReturnInfo);
                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }

        }
        /// <summary>
        /// 新增
        /// </summary>
        /// <returns></returns>
        public bool AddNew_Sell()
        {
            ClsCN cnHelper = new ClsCN();

            try
            {
                DataSet ds = new DataSet();
                cnHelper.BeginTran();


                // Looks for any existing row for this bill and material, which supplies the values
                // the new row inherits.
                ds = cnHelper.RunProcReturn(" select * from " + MvarItemKey + " where HInterID=" + oModel.HInterID + " and HMaterID=" + oModel.HMaterID + " ", "KF_PonderationBillMain_Temp");

                // With no existing row, nothing is inserted and false is returned. The rollback
                // and close release the transaction opened above.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {                    
                    cnHelper.RollBack();
                    cnHelper.CnClose();
                    cnHelper.CnDispose();
                    return false;
                }

                // Takes the first returned row. Without an ORDER BY, which row comes first is up
                // to the server when several match.
                oModel.HQtyMust = ClsPub.isLong(ds.Tables[0].Rows[0]["HQtyMust"]);
                oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                 


                // Same 23-column insert as AddNew. HQtyMust and the four source fields now come
                // from the existing row, while HQty, HBarCode, HWhID and the other fields still
                // come from the caller. For example, if the existing row has HQtyMust 100 and the
                // caller scans HQty 5, the new row stores 5 against a required 100.
                cnHelper.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty "
                   + " ,HBarCode,HAddr,HMaker,HMakeDate "
                   + " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo)  "
                   + " Values(" + oModel.HInterID + ",'" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID + "," + oModel.HProcID + "," + oModel.HWhID + "," + oModel.HSCWHID + "," + oModel.HStockPlaceID + "," + oModel.HOutStockPlaceID + "," + oModel.HGroupID + "," + oModel.HQty + "," + oModel.HQtyMust + "," + oModel.HPieceQty + ""
                   + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()"
                   + "," + oModel.HSourceInterID + "," + oModel.HSourceEntryID + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID + "," + oModel.HRelationEntryID + ",'" + SqlStr(oModel.HRelationBillNo) + "')"
                   , ref ClsPub.sExeReturnInfo);
                 
                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }



        }
        /// <summary>
        /// 新增-独立条码
        /// </summary>
        /// <returns></returns>
        public bool AddNew_More_Sell()
        {
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();

                // Positional arguments: HInterID, bill type, barcode, HWhID, HSCWHID, maker.
                // Unlike AddNew_More, no source IDs are passed.
                cnHelper.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Sell " + oModel.HInterID  
                    + ",'" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "'," + oModel.HWhID + "," + oModel.HSCWHID + ",'" + SqlStr(oModel.HMaker) + "'"                    
                    , ref ClsPub.sExeReturnInfo);
                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <returns></returns>
        public bool AddNew_Select()
        {
            ClsCN cnHelper = new ClsCN();

            try
            {
                DataSet ds = new DataSet();
                cnHelper.BeginTran();


                ds = cnHelper.RunProcReturn(" select * from " + MvarItemKey
                    + " where HInterID=" + oModel.HInterID + " and HMaterID=" + oModel.HMaterID
                    + " and HSourceInterID=" + oModel.HSourceInterID + " and HSourceEntryID=" + oModel.HSourceEntryID + " "
                    , "KF_PonderationBillMain_Temp");

                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    cnHelper.RollBack();
                    cnHelper.CnClose();
                    cnHelper.CnDispose();
                    return false;
                }

                oModel.HQtyMust = ClsPub.isLong(ds.Tables[0].Rows[0]["HQtyMust"]);
                // These two reads return the same values already used in the filter above. The
                // bill type and bill number below are the fields actually taken from the row.
                oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);


                cnHelper.RunProc("Insert into " + MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty "
                   + " ,HBarCode,HAddr,HMaker,HMakeDate "
                   + " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo) "
                   + " Values(" + oModel.HInterID + ",'" + SqlStr(oModel.HBillType) + "'," + oModel.HMaterID + "," + oModel.HProcID + "," + oModel.HWhID + "," + oModel.HSCWHID + "," + oModel.HStockPlaceID + "," + oModel.HOutStockPlaceID + "," + oModel.HGroupID + "," + oModel.HQty + "," + oModel.HQtyMust + "," + oModel.HPieceQty + ""
                   + ",'" + SqlStr(oModel.HBarCode) + "','" + SqlStr(oModel.HAddr) + "','" + SqlStr(oModel.HMaker) + "',getdate()"
                   + "," + oModel.HSourceInterID + "," + oModel.HSourceEntryID + ",'" + SqlStr(oModel.HSourceBillType) + "','" + SqlStr(oModel.HSourceBillNo) + "'," + oModel.HRelationInterID + "," + oModel.HRelationEntryID + ",'" + SqlStr(oModel.HRelationBillNo) + "')"
                   , ref ClsPub.sExeReturnInfo);

                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }



        }
        /// <summary>
        /// 新增-独立条码
        /// </summary>
        /// <returns></returns>
        public bool AddNew_More_Select()
        {
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();

                // Positional arguments: HInterID, bill type, barcode, maker, source inter ID,
                // source entry ID. The maker comes before the source IDs here, unlike the order
                // AddNew_More uses.
                cnHelper.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Select " + oModel.HInterID
                    + ",'" + SqlStr(oModel.HBillType) + "','" + SqlStr(oModel.HBarCode) + "'" + ",'" + SqlStr(oModel.HMaker) + "'"
                    + "," + oModel.HSourceInterID + "," + oModel.HSourceEntryID
                    , ref ClsPub.sExeReturnInfo);


                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }

        }
        /// <summary>
        /// 新增-独立条码
        /// </summary>
        /// <returns></returns>
        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, string sBillType, int sQty)
        {
            // Uses only its parameters, not oModel, and hands the whole operation to the
            // procedure. sQty is an int even though the name suggests a string.
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();

                cnHelper.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_ChangGui "
                    + HInterID + ",'" + SqlStr(sBillType) + "'," + HMaterID + "," + sQty
                    , ref ClsPub.sExeReturnInfo);

                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }

        }
        /// <summary>
        /// 新增-独立条码
        /// </summary>
        /// <returns></returns>
        public bool AddNew_More_ChangGui(long HInterID, long HMaterID, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo
            , long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, int sQty)
        {
            // Overload that also passes warehouse, location, batch and source-line details. It
            // calls a different procedure from the four-argument overload of the same name, so the
            // overload chosen decides which procedure runs.
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();

                // Twelve positional arguments in the order HInterID, bill type, HMaterID, HWhID,
                // HSPID, HSCWhID, HSCSPID, batch number, source inter ID, source entry ID,
                // barcode, quantity.
                cnHelper.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_BatchNo "
                    + HInterID + ",'" + SqlStr(sBillType) + "'," + HMaterID + "," + HWhID + "," + HSPID + "," + HSCWhID + "," + HSCSPID + ",'" + SqlStr(HBatchNo) + "'"
                    + "," + HSourceInterID + "," + HSourceEntryID + ",'" + SqlStr(sBarCode) + "'," + sQty
                    , ref ClsPub.sExeReturnInfo);

                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }

        }
        /// <summary>
        /// 新增-独立条码
        /// </summary>
        /// <returns></returns>
        public bool AddNew_Clear_ChangGui(long HInterID, long HMaterID, long HWhID, long HSPID, long HSCWhID, long HSCSPID, string HBatchNo
            , long HSourceInterID, long HSourceEntryID, string sBarCode, string sBillType, int sQty)
        {
            // Takes the same parameters and sends them in the same order as the twelve-argument
            // AddNew_More_ChangGui, but calls the Clear procedure. Any change to one argument list
            // should be mirrored in the other.
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();

                cnHelper.RunProc("exec h_p_KF_PonderationBillMain_Temp_Clear_BatchNo "
                    + HInterID + ",'" + SqlStr(sBillType) + "'," + HMaterID + "," + HWhID + "," + HSPID + "," + HSCWhID + "," + HSCSPID + ",'" + SqlStr(HBatchNo) + "'"
                    + "," + HSourceInterID + "," + HSourceEntryID + ",'" + SqlStr(sBarCode) + "'," + sQty
                    , ref ClsPub.sExeReturnInfo);

                cnHelper.Commit();
                cnHelper.CnClose();
                cnHelper.CnDispose();

                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }

        }
        #endregion



        #region 修改指定项
        /// <summary>
        /// 修改指定项
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            ClsCN cnHelper = new ClsCN();
            try
            {
                cnHelper.BeginTran();

                cnHelper.CnClose();
                cnHelper.CnDispose();

                cnHelper.Commit();
                return true;
            }
            catch (Exception ex)
            {
                cnHelper.RollBack();
                throw ex;
            }
        }
        #endregion

        #region 重载编码
        /// <summary>
        /// 重载编码
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            DataSet ds = new DataSet();
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region 存在二维码条码？
        /// <summary>
        /// 存在二维码条码？
        /// </summary>
        /// <returns></returns>
        public bool IsBarCode(string sBarCode, long HInterID, string sBillType)
        {
            // Returns true when no row matches the bill, barcode and bill type together, so true
            // means the barcode is not yet recorded for that bill. No transaction is opened
            // because it only reads.
            ClsCN cnHelper = new ClsCN();
            try
            {
                DataSet ds = new DataSet();

                ds = cnHelper.RunProcReturn("Select * from KF_PonderationBillMain_Temp Where HInterID=" + HInterID + " and HBarCode='" + SqlStr(sBarCode) + "' and HBillType='" + SqlStr(sBillType) + "'", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);

                // Both branches close and dispose the connection before returning. Only the row
                // count is used, not the row contents.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    cnHelper.CnClose();
                    cnHelper.CnDispose();

                    return true;
                }

                cnHelper.CnClose();
                cnHelper.CnDispose();

                return false;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 存在二维码条码？
        /// </summary>
        /// <returns></returns>
        public bool IsBarCode_Pack(string sBarCode_Pack, long HInterID, string sBillType)
        {
            // Same check as IsBarCode against the HBarCode_Pack column, again returning true when
            // nothing matches. The inserts in this class do not write HBarCode_Pack.
            ClsCN cnHelper = new ClsCN();
            try
            {
                DataSet ds = new DataSet();

                ds = cnHelper.RunProcReturn("Select * from KF_PonderationBillMain_Temp Where HInterID=" + HInterID + " and HBarCode_Pack='" + SqlStr(sBarCode_Pack) + "' and HBillType='" + SqlStr(sBillType) + "'", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);

                // A match under any bill type other than sBillType does not count, so the same
                // pack code can appear once per bill type.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    cnHelper.CnClose();
                    cnHelper.CnDispose();

                    return true;
                }

                cnHelper.CnClose();
                cnHelper.CnDispose();

                return false;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion
    }
}
