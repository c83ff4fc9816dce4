using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SubsidyItem_Model  补贴设置
    /// </summary>
    public class ClsGy_SubsidyItem_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
