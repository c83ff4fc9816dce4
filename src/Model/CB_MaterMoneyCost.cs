
/*
 * Plain holder for one material cost row with no behaviour. IDs, year and period are longs, prices
 * and amounts are doubles, and HBillType and HRemark are strings.
 */
namespace Model
{
    /// <summary>
    ///ClsCB_MaterMoneyCost_M  材料成本表
    /// </summary>
    public class ClsCB_MaterMoneyCost_M
    {
        #region Model

        public string HBillType { get; set; }
        public long HDeptID { get; set; }
        public long HMaterID { get; set; }
        public double HMoney { get; set; }
        public long HPeriod { get; set; }
        public double HPrice { get; set; }
        /// <summary>
        /// HPrice_H, HPrice_L and HPrice_New are separate doubles beside HPrice; nothing here
        /// computes one from another.
        /// </summary>
        public double HPrice_H { get; set; }
        public double HPrice_L { get; set; }
        public double HPrice_New { get; set; }
        public double HQty { get; set; }
        public double HRate { get; set; }
        public long HRelationInterID { get; set; }
        public string HRemark { get; set; }
        public double HSumMoney { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }
}
