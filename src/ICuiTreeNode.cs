using System.Collections.Generic;
using System.ComponentModel;

namespace RaltaRen
{
    /// <summary>
    /// Browsable(false) keeps these tree members out of a PropertyGrid; the ICuiData members carry
    /// the shown data.
    /// </summary>
    public interface ICuiTreeNode: ICuiData
    {
        /// <summary>
        /// 获取一个值，该值指示此节点是否有子节点。
        /// </summary>
        [Browsable(false)]
        bool HasSubNode { get;}

        /// <summary>
        /// 获取子节点数。
        /// </summary>
        [Browsable(false)]
        int SubNodeCount { get;}

        /// <summary>
        /// 获取子节点
        /// </summary>
        [Browsable(false)]
        List<ICuiTreeNode> SubNodeList { get;}

        /// <summary>
        /// 获取一个值，该值指示是否可以显示此对象的 CuiPropertyGrid 。
        /// </summary>
        [Browsable(false)]
        bool PropertyGridVisible { get; } 
    }
}
