namespace RaltaRen
{
    /*  
    名称        :CuiMenuCmdOp
    *  
    用途        :自定义界面元素的关键字的用途
    *  
    从属于        :无
    *  
    */   
    public enum CuiMenuCmdOp
    {
        // 用于创建新的菜单树节点
        kNewOp,
        // 用于创建新的快捷菜单树节点
        kNewQuickPopMenuOp,
        // 用于复制粘贴菜单树节点
        kPasteOp,
        // 用于跨文档复制粘贴菜单树节点
        kCrossDBPasteOp,
        // 用于复制粘贴快捷菜单
        kPasteQuickPopMenuOp,
        // 用于拖拽菜单树节点
        kDropOp, 
        // 用于跨文档拖拽菜单树节点
        kCrossDBDropOp,
        // 用于跨文档复制粘贴快捷菜单树节点
        kCrossDBPasteQuickPopMenuOp, 
        // 用于跨文档拖拽快捷菜单树节点
        kCrossDBDropQuickPopMenuOp,
        // 用于无功能的树节点
        kNone
    }

    /*  
    名称        :CuiCatalogItemType
    *  
    用途        :CUI文件的类型
    *  
    从属于        :无
    *  
    */   
    public enum CuiCatalogItemType
    {
        kCUI
    }
}
