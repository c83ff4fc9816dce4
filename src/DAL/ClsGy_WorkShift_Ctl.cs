/*
 * Saves, loads and deletes work-shift bills: a header row in Gy_WorkShift and its time-slot rows
 * in Gy_WorkShiftSub, linked by HInterID. Callers fill the public omodel and DetailColl before
 * AddBill or ModifyBill, and ShowBill refills both from the database. Every write method runs its
 * statements inside one oCn transaction, so either all of its rows change or none do. Results come
 * back as a bool plus a message in sReturn.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Pub_Class;
using SQLHelper;
using Model;

namespace DAL
{
    /// <summary>
    /// 班次设置 数据访问类
    /// </summary>
    public class ClsGy_WorkShift_Ctl : DBUtility.ClsGy_Base_Ctl 
    {
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Removes every detail row of the bill in one statement. On its own it opens no
        /// transaction, so callers wrap it in BeginTran/Commit.
        /// </summary>
        public void DeleteBillSub(long lngBillKey)
        {
            oCn.RunProc("Delete From Gy_WorkShiftSub where HInterID=" + lngBillKey.ToString());
        }

        public void DeleteBillMain(long lngBillKey)
        {
            oCn.RunProc("Delete From Gy_WorkShift where HInterID=" + lngBillKey.ToString());
        }

        /// <summary>
        /// Deletes in the order relation, detail rows, then header, all in one transaction. On any
        /// exception the transaction is rolled back, sReturn holds the exception message, and the
        /// method returns false.
        /// </summary>
        public bool DeleteBill(long lngBillKey,ref string sReturn)
        {

            try
            {
                oCn.BeginTran();
                DeleteRelation(ref sReturn, lngBillKey);
                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey);
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Returns true when any detail row of the bill has a nonzero HRelationQty, with a NULL
        /// quantity counted as 0. A failed query also returns false, so callers tell "not used"
        /// from "error" by whether sReturn is empty.
        /// </summary>
        public bool isUse(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DsTemp = new DataSet();
                string SQL = "Select HinterID from Gy_WorkShiftSub Where HInterID=" + lngBillKey.ToString() + " and isnull(HRelationQty,0)<>0 ";
                DsTemp = oCn.RunProcReturn(SQL, "Gy_WorkShift");
                if (DsTemp.Tables[0].Rows.Count > 0)
                {
                    sReturn = "单据已被关联,不能操作！";
                    return true;
                }

                sReturn = "";
                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }

        }

        /// <summary>
        /// Rewrites the header, then replaces all detail rows by deleting them and reinserting
        /// DetailColl. The header UPDATE is filtered by lngBillKey, but the new detail rows take
        /// omodel.HInterID, so the two must hold the same ID.
        /// </summary>
        public bool ModifyBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                // HStopflag goes in as a quoted string from ClsPub.BoolToString, whereas AddBill
                // writes it as an unquoted 1 or 0.
                oCn.RunProc("UpDate Gy_WorkShift set "
                           + "  HNumber='" + SqlText(omodel.HNumber) + "'"
                           + ",HName='" + SqlText(omodel.HName) + "'"
                           + ",HNote='" + SqlText(omodel.HNote) + "'"
                           + ",HDeptID=" + omodel.HDeptID.ToString()
                           + ",HWorkTimes=" + omodel.HWorkTimes.ToString()
                           + ",HStopflag='" + ClsPub.BoolToString(omodel.HStopflag) + "'"
                           + ",HRemark='" + SqlText(omodel.HRemark) + "'"
                           + " where HInterID=" + lngBillKey.ToString());

                DeleteRelation(ref sReturn, lngBillKey);

                DeleteBillSub(lngBillKey);

                // ToShortTimeString keeps only the time of day in the current culture's short
                // format, so any date part of HStartDate and HEndDate is dropped. HOverDay is
                // written as 1 or 0.
                foreach (Model.ClsGy_WorkShiftSub pModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_WorkShiftSub " +
                             " (HInterID,HEntryID,HSno,HStartDate,HEndDate,HOverDay )" +
                             "values(" + omodel.HInterID.ToString() +
                                      "," + pModel.HEntryID.ToString()+
                                      "," + pModel.HSno.ToString() +
                                      ",'" + pModel.HStartDate.ToShortTimeString() +
                                      "','" + pModel.HEndDate.ToShortTimeString() +
                                      "'," + Convert.ToString(pModel.HOverDay ? 1 : 0) + ") ");

                }

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Takes a new bill ID from ClsPub.CreateBillID using MvarItemKey ("3701") before the
        /// transaction opens, so a later rollback does not hand that ID back. The header and all
        /// DetailColl rows are then inserted together.
        /// </summary>
        public bool AddBill(ref string sReturn)
        {
            try
            {
                omodel.HInterID = ClsPub.CreateBillID(MvarItemKey, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();

                oCn.RunProc("Insert Into Gy_WorkShift " +
                       "  (HInterID,HNumber,HName,HNote,HDeptID,HWorkTimes,HStopflag,HRemark) " +
                       " values(" + omodel.HInterID.ToString() +
                               ",'" + SqlText(omodel.HNumber) +
                               "','" + SqlText(omodel.HName) +
                               "','" + SqlText(omodel.HNote) +
                               "'," + omodel.HDeptID.ToString() +
                               "," + omodel.HWorkTimes.ToString() +
                               "," + Convert.ToString(omodel.HStopflag ? 1 : 0) +
                               ",'" + SqlText(omodel.HRemark) +
                               "') ");

                foreach (Model.ClsGy_WorkShiftSub pModel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_WorkShiftSub " +
                           " (HInterID,HEntryID,HSno,HStartDate,HEndDate,HOverDay )" +
                           "values(" + omodel.HInterID.ToString() +
                                    "," + pModel.HEntryID.ToString() +
                                    "," + pModel.HSno.ToString() +
                                    ",'" + pModel.HStartDate.ToShortTimeString() +
                                    "','" + pModel.HEndDate.ToShortTimeString() +
                                    "'," + Convert.ToString(pModel.HOverDay ? 1 : 0) + ") ");

                }

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Overwrites the fields of the existing omodel rather than creating a new one. It returns
        /// false with "not found" when no header row exists.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DsTemp = new DataSet();
                DsTemp = oCn.RunProcReturn("Select * from Gy_WorkShift Where HInterID=" + lngBillKey.ToString(), "Gy_WorkShift");
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HNumber = DsTemp.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DsTemp.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HNote= DsTemp.Tables[0].Rows[0]["HNote"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HDeptID"].ToString());
                omodel.HWorkTimes = ClsPub.isDoule(DsTemp.Tables[0].Rows[0]["HWorkTimes"]);
                omodel.HStopflag = ClsPub.isBool(DsTemp.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // The list is emptied before the reload, so if a row fails to convert partway
                // through, DetailColl holds only the rows read so far. Rows are added in the order
                // the query returns them, which has no ORDER BY.
                DetailColl.Clear();
                DataSet DsDetail = oCn.RunProcReturn("Select * from Gy_WorkShiftSub Where HInterID=" + lngBillKey.ToString(), "Gy_WorkShiftSub");
                for (int i = 0; i < DsDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_WorkShiftSub pModel = new Model.ClsGy_WorkShiftSub();
                    pModel.HInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HInterID"].ToString());
                    pModel.HEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HEntryID"].ToString());
                    pModel.HSno = ClsPub.isInt(DsDetail.Tables[0].Rows[i]["HSno"].ToString());
                    pModel.HStartDate = ClsPub.isDate(DsDetail.Tables[0].Rows[i]["HStartDate"].ToString());
                    pModel.HEndDate = ClsPub.isDate(DsDetail.Tables[0].Rows[i]["HEndDate"].ToString());
                    pModel.HOverDay = ClsPub.isBool(DsDetail.Tables[0].Rows[i]["HOverDay"].ToString());

                    DetailColl.Add(pModel);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// DetailColl is shared by AddBill, ModifyBill and ShowBill: the first two write it to the
        /// database, and ShowBill replaces its contents.
        /// </summary>
        public List<Model.ClsGy_WorkShiftSub> DetailColl = new List<Model.ClsGy_WorkShiftSub>();

        public Model.ClsGy_WorkShiftMain omodel = new Model.ClsGy_WorkShiftMain();

        private ClsCN oCn = new ClsCN();

        public ClsGy_WorkShift_Ctl()
        {
            MvarItemKey="3701";
            MvarReportTitle = "班次表";
        }

         
          
          /// <summary>
          /// Sets sReturn to empty and always returns false, without querying anything.
          /// </summary>
          public bool IsExistMainID(ref string sReturn, long lngBillKey)
          {
              sReturn = "";
              return false;
          }


        /// <summary>
        /// Only clears sReturn and touches no table. DeleteBill and ModifyBill call it first, and
        /// both overwrite sReturn afterwards.
        /// </summary>
        public void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            sReturn = "";
        }
    }
}
