/*
 * Adds card fields, HEmpID and HK3UserID links, and a maker stamp whose HMakeDate is a DateTime.
 * HCardID (long) and HCardNo (string) are separate values that are not derived from each other.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ICCard_Model  IC卡管理设置
    /// </summary>
    public class ClsGy_ICCard_Model : ClsGy_Base_Model
    {
        #region Model

        public long HCardID { get; set; }
        public string HCardNo { get; set; }
        public string HCardType { get; set; }
        public long HEmpID { get; set; }
        public long HK3UserID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }

        #endregion Model
    }
}
