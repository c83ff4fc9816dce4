using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ArchivesArk_Model  档案柜设置
    /// </summary>
    public class ClsGy_ArchivesArk_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
