/*
 * Holds accelerator descriptions in a list alongside the collection's type; each accelerator can
 * point back through its ParentObject.
 */
using System.Collections.Generic;

namespace RaltaRen
{
    public interface ICuiAcceleratorCollection : ICuiData
    {
        /// <summary>
        /// 所有的快捷键描述对象（临时快捷键本身也是一个快捷键描述对象）
        /// </summary>
        List<ICuiAccelerator> AccelerateKeys { get; }

        // 快捷键类型（全部、 快捷键、临时快捷键）
        eAcceleratorType TypeProp { get; }
    }
}
