/*
 * Plain holder for one shipment review sign-off row with no behaviour. The three sign-off dates
 * are strings while HBackDate is a DateTime, and HItemID and HStatus are longs.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsA3_SellOutBill_CheckExtend_Model  发货评审会签表
    /// </summary>
    public class ClsA3_SellOutBill_CheckExtend_Model
    {
        #region Model

        public string HAccManager { get; set; }
        public string HAccManagerDate { get; set; }
        public string HAccManagerNote { get; set; }
        /// <summary>
        /// The only DateTime member, so it alone turns into SQL null under ClsModelSql.Literal when
        /// left at its default.
        /// </summary>
        public DateTime HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCusNumber { get; set; }
        public long HItemID { get; set; }
        public string HLstManager { get; set; }
        public string HLstManagerDate { get; set; }
        public string HLstManagerNote { get; set; }
        public double HReceiveMoney { get; set; }
        public string HReceiveStatus { get; set; }
        public string HReceiveType { get; set; }
        public string HRequester { get; set; }
        public string HRequesterDate { get; set; }
        public string HRequesterNote { get; set; }
        public long HStatus { get; set; }

        #endregion Model
    }
}
