namespace RaltaRen
{
    /// <summary>
    /// ICuiCommand是所有命令的接口
    /// </summary>
    public interface ICuiCommand : ICuiData
    {
        string CmdBigImage { get; set; } //如果该控件是Command控件，产生一个32*32的pnginfo
        string CmdSmallImage { get; set; }//如果该控件是Command控件，产生一个16*16的pnginfo
        string CmdNormalImage { get; set; }//如果该控件是Command控件，产生一个32*32的pnginfo

        /// <summary>
        /// 获取或设置与此对象相关联的宏的字符串（macro）。
        /// </summary>
        string CommandLocalName { get; set; }
        /// <summary>
        /// 获取此对象的字符串宏。 
        /// </summary>
        string CommandSource { get; }
        /// <summary>
        /// 获取与此对象相关联的菜单宏。
        /// </summary>
        string CommandMenuMacroID { get; }
        /// <summary>
        /// 获取此对象是否是分隔符（确定宏是否是分隔符）
        /// </summary>
        bool CmdIsSeparator { get; }

    }
}
