/*
 * Reads and writes operator records in table Gy_Czygl, using column Czybm as the code, Czymc as
 * the name and Czmm as the password. The add, update and password-change methods take their values
 * from the public fields UserCode, UserName and Psd, so the caller sets those first. Writes build
 * SQL text escaped by SqlStr, while the two credential checks and the lookup by code use
 * SqlParameter values.
 */
using System;
using SQLHelper;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class ClsUser
    {
        /// <summary>
        /// Caller-set values that AddCzymc, UpdateCzymc and ChangePsd read instead of taking
        /// parameters.
        /// </summary>
        public string UserCode;
        public string UserName;
        public string Psd;
        /// <summary>
        /// Each ClsUser instance creates its own ClsCN for all its queries.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsUser()
        {
        }
        #region 增加用户方法
        /// <summary>
        /// 增加用户方法
        /// </summary>
        public bool AddCzymc()
        {
            // Returns true whenever RunProc returns. Any exception from RunProc propagates to the
            // caller.
            oCn.RunProc("insert into Gy_Czygl(Czybm,Czymc,Czmm) values('" + SqlStr(UserCode) + "','" + SqlStr(UserName) + "','" + SqlStr(Psd) + "')");
            return true;
        }
        #endregion
        #region 删除用户方法
        /// <summary>
        /// 删除用户方法
        /// </summary>
        public bool DeleteCzymc(string ID)
        {
            // Deletes by code (Czybm). It returns true even when no row matched.
            oCn.RunProc("delete from Gy_Czygl where Czybm='" + SqlStr(ID) + "'");
            return true;
        }
        #endregion
        #region 读取所有用户
        /// <summary>
        /// 读取所有用户
        /// </summary>
        public System.Data.DataSet GetAllUser()
        {
            // Returns every operator row, in a table named Gy_Czygl.
            return oCn.RunProcReturn("select * from Gy_Czygl", "Gy_Czygl");

        }
        #endregion
        #region 更新用户方法
        /// <summary>
        /// 更新用户方法
        /// </summary>
        public bool UpdateCzymc(string ID)
        {
            // The row is chosen by the ID argument, not by the UserCode field, and its name and
            // password are replaced with UserName and Psd.
            oCn.RunProc("update Gy_Czygl set Czymc='" + SqlStr(UserName) + "',Czmm='" + SqlStr(Psd) + "' where Czybm='" + SqlStr(ID) + "'");
            return true;
        }
        #endregion
        #region 验证操作员方法
        /// <summary>
        /// 验证操作员方法
        /// </summary>
        /// <param name="sUser"></param>
        /// <param name="sPsd"></param>
        public System.Data.DataSet CheckCzymc(string sUser, string sPsd)
        {
            //登陆
            SqlParameter[] sqlParams = new SqlParameter[] { oCn.MakeInParam("@Czymc", SqlDbType.VarChar, 100, sUser ?? ""), oCn.MakeInParam("@Czmm", SqlDbType.VarChar, 100, sPsd ?? "") };
            // A null name or password is turned into "" before binding. No match returns an empty
            // table, not null.
            return oCn.RunProcReturn("select * from Gy_Czygl where Czymc=@Czymc and Czmm=@Czmm ", sqlParams, "Gy_Czygl");
        }
        #endregion
        #region 获备注相关用户
        /// <summary>
        /// 获备注相关用户
        /// </summary>
        /// <param name="MainID"></param>
        public System.Data.DataSet GetUserByMainID(string MainID)
        {
            // MainID is bound as given, without the null-to-empty substitution used by the check
            // methods.
            SqlParameter[] sqlParams = new SqlParameter[] { oCn.MakeInParam("@MainID", SqlDbType.VarChar,30,MainID) };
            return oCn.RunProcReturn("select * from Gy_Czygl where Czybm=@MainID ", sqlParams, "Gy_Czygl");
        }
        #endregion
        #region 更改用户口令
        /// <summary>
        /// 更改用户口令
        /// </summary>
        public bool ChangePsd()
        {
            // Unlike the other write methods, any exception here is swallowed and reported only as
            // false.
            try
            {
                oCn.RunProc("update Gy_Czygl set Czmm='" + SqlStr(this.Psd) + "' where Czybm='" + SqlStr(this.UserCode) + "'");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #region 验证操作员方法mainID
        /// <summary>
        /// 验证操作员方法mainID
        /// </summary>
        /// <param name="MainID"></param>
        /// <param name="sPsd"></param>
        public System.Data.DataSet CheckMainID(string MainID, string sPsd)
        {
            try
            {
                System.Data.DataSet odataset;
                SqlParameter[] sqlParams = new SqlParameter[] { oCn.MakeInParam("@MainID", SqlDbType.VarChar, 30, MainID ?? ""), oCn.MakeInParam("@Czmm", SqlDbType.VarChar, 100, sPsd ?? "") };
                odataset = oCn.RunProcReturn("select * from Gy_Czygl where Czybm=@MainID and Czmm=@Czmm ", sqlParams, "Gy_Czygl");
                // Returns null when no row matches, whereas CheckCzymc returns an empty DataSet in
                // that case.
                if (odataset.Tables[0].Rows.Count == 0)
                    return null;
                else
                    return odataset;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        /// <summary>
        /// Escapes single quotes for the concatenated SQL in the write methods, for example x'y
        /// becomes x''y. null becomes "".
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }
}
