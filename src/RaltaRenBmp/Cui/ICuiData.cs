/*
 * Root of the CUI data interfaces, exposing only the IDatabaseSet context of the node's database.
 */
namespace RaltaRen
{
    /// <summary>
    /// ICuiData接口代表有具体意义的数据节点，如控件(ControlAdapter)、字符串集合(LocalizedFileAdapter)、菜单组(MenuGroupAdapter)
    /// </summary>
    public interface ICuiData
    {
        IDatabaseSet DatabaseSetContext { get; }    // 获取子数据库包含此数据对象的数据库（Database）的IDatabaseSet接口。
    }
}
