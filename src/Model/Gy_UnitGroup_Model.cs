using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_UnitGroup_Model  计量单位组设置
    /// </summary>
    public class ClsGy_UnitGroup_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
