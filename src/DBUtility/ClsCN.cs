namespace SQLHelper
{
    /// <summary>
    /// 本系统数据库连接（配置名 ClsCN）
    /// </summary>
    public class ClsCN : Pub_Class.ClsSqlHelper
    {
        public ClsCN() : base("ClsCN") { }
    }

    /// <summary>
    /// K3 数据库连接（配置名 ClsCNK3）
    /// </summary>
    public class ClsCNK3 : Pub_Class.ClsSqlHelper
    {
        public ClsCNK3() : base("ClsCNK3") { }
    }

    /// <summary>
    /// 第二个 K3 数据库连接（配置名 ClsCNK32）
    /// </summary>
    public class ClsCNK32 : Pub_Class.ClsSqlHelper
    {
        public ClsCNK32() : base("ClsCNK32") { }
    }
}
