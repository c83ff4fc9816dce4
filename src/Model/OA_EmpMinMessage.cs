/*
 * Short personal message record with sender, receiver, description, date, and read and system
 * flags; it does not derive from ClsGy_Base_Model and holds no logic.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOA_EmpMinMessage  个人微讯
    /// </summary>
    public class ClsOA_EmpMinMessage
    {
        #region Model

        public long HBillStatus { get; set; }
        public string HBillType { get; set; }
        public DateTime HDate { get; set; }
        public string HDescription { get; set; }
        public bool HReadFlag { get; set; }
        public string HReceiveMan { get; set; }
        public string HSendMan { get; set; }
        public bool HSystemFlag { get; set; }

        #endregion Model
    }
}
