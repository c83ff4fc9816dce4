/*
 * Material edit model extending ClsGy_Base_Model with long keys for account, material property,
 * unit group, unit and user, plus HModel and HUserName strings.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Material_Edit_Model  物料设置
    /// </summary>
    public class ClsK3_Material_Edit_Model : ClsGy_Base_Model
    {
        #region Model

        public long HAcctID { get; set; }
        public long HErpClsID { get; set; }
        public string HModel { get; set; }
        public long HUnitGroupID { get; set; }
        public long HUnitID { get; set; }
        public long HUserID { get; set; }
        public string HUserName { get; set; }

        #endregion Model
    }
}
