using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_ICBOMGroup_Model  BOM组设置
    /// </summary>
    public class ClsK3_ICBOMGroup_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
