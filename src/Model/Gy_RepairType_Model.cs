using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_RepairType_Model  维修方式设置
    /// </summary>
    public class ClsGy_RepairType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
