/*
 * Read-only view of a set of loaded sub-databases, giving the count, the first and last loaded,
 * lookup by name and the names of all main menus.
 */
using System.Collections.Generic;

namespace RaltaRen
{
    public interface IDatabaseSet
    {
        // 指示子数据库数目
        int Count { get; }

        // 加载的的第一个子数据库指针（mas.cuix）
        Database FirstDatabase { get; }

        // 加载的的第一个子数据库名称（mas.cuix）
        string FirstDatabaseName { get; }

        // 加载的的最后一个子数据库指针
        Database LastDatabase { get; }

        // 根据名称获取一个子数据库
        Database getDatabaseByName(string name);

        // 获取所有主菜单的名称
        List<string> getMenuGroupNames();
    }
}
