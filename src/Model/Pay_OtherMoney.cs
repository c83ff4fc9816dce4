
/*
 * A header holding only HInterID, and body rows holding HInterID, HItemID, HMoney, HRemark and
 * HType, all plain properties.
 */
namespace Model
{
    /// <summary>
    ///ClsPay_OtherMoneyMain  补扣明细 表头
    /// </summary>
    public class ClsPay_OtherMoneyMain
    {
        #region Model

        public long HInterID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsPay_OtherMoneySub  补扣明细 表体
    /// </summary>
    public class ClsPay_OtherMoneySub
    {
        #region Model

        public long HInterID { get; set; }
        public long HItemID { get; set; }
        /// <summary>
        /// Defaults to 0, and its sign is not checked.
        /// </summary>
        public double HMoney { get; set; }
        public string HRemark { get; set; }
        public string HType { get; set; }

        #endregion Model
    }
}
