namespace RaltaRen
{
    // CUI管理接口
    public interface ICuiManager
    {
        // 获取新的子数据库
        Database getDatabaseByName(string dbName);

        // 获取加载的数据集合ID
        IDatabaseSet NamedDatabaseSet { get; }

        // 获取类型为eMainDatabase的数据库mas.cuix 包含CUISTORE MAIN资源类型
        Database MainDatabase { get; }
    }
}
