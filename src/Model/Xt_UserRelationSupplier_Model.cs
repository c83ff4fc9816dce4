/*
 * Extends ClsGy_Base_Model with a price record that ties a user to a supplier, material, process
 * and department. The record is valid between HBeginDate and HEndDate and carries string audit
 * fields.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsXt_UserRelationSupplier_Model  金蝶用户供应商
    /// </summary>
    public class ClsXt_UserRelationSupplier_Model : ClsGy_Base_Model
    {
        #region Model

        /// <summary>
        /// Both validity bounds are DateTime values, but nothing here checks that HBeginDate is not
        /// after HEndDate.
        /// </summary>
        public DateTime HBeginDate { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public bool HCostFlag { get; set; }
        public long HDeptID { get; set; }
        public DateTime HEndDate { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public double HPrice { get; set; }
        public long HProcID { get; set; }
        public long HSupID { get; set; }
        public long HUserID { get; set; }

        #endregion Model
    }
}
