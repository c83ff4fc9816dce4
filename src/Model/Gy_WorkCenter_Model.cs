/*
 * Extends ClsGy_Base_Model with HDeptID and HDeptNumber as separate fields, an HProcID link, and
 * the doubles HDayMoney, HQty and HWorkTimes; nothing here derives one number from another.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkCenter_Model  工作中心设置
    /// </summary>
    public class ClsGy_WorkCenter_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public double HDayMoney { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public long HProcID { get; set; }
        public double HQty { get; set; }
        public double HWorkTimes { get; set; }

        #endregion Model
    }
}
