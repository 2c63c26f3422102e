/*
 * Property grid attributes whose category, display name and description arguments are resource
 * ids, turned into shown text through DbResourceUtil.GetString. When no resource is found, the
 * category and the display name fall back to the id itself, while the description falls back to an
 * empty string.
 */
using System.ComponentModel;
using System.Text;

namespace RaltaRen
{
    /// <summary>
    /// 属性分类的属性
    /// </summary>
    class CuiPropertyCategroyAttribute : CategoryAttribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiPropertyCategroyAttribute(string str)
            : base(str)
        {
        }

        /// <summary>
        /// 实现基类的GetLocalizedString方法
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            // 直接调用LoadResourceString()方法
            string strName = DbResourceUtil.GetString(value);
            // A null lookup means no resource exists for this id, so the id itself becomes the
            // shown category.
            if (null == strName)
            {
                strName = value;
            }
            return strName;
        }
    }
    /// <summary>
    /// 属性名称属性
    /// </summary>
    class CuiPropertyDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// 属性名称（保存）
        /// </summary>
        protected string mLocalPropName = string.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiPropertyDisplayNameAttribute(string propNameId)
            : base(propNameId)
        {
        }

        /// <summary>
        /// 属性在PropertyDialog中显示的名称
        /// </summary>
        public override string DisplayName
        {
            // The resolved name is cached in mLocalPropName, where an empty string means not
            // loaded yet. A lookup that returns an empty string is therefore repeated on every
            // read.
            get
            {
                // 作缓存判断
                if (string.IsNullOrEmpty(mLocalPropName))
                {
                    // 得到属性名称
                    mLocalPropName = this.loadResourceString(base.DisplayName);
                }

                return mLocalPropName;
            }
        }

        // 作缓存加载的实现
        protected string loadResourceString(string strId)
        {
            string strName = DbResourceUtil.GetString(strId);
            if (null == strName)
            {
                strName = strId;
            }
            return strName;
        }
    }

    /// <summary>
    /// 属性描述属性
    /// </summary>
    class CuiPropertyDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// 属性描述（保存）
        /// </summary>
        protected string mLocalPropDesc = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CuiPropertyDescriptionAttribute(string propDescId)
            : base(propDescId)
        {
        }

        /// <summary>
        /// 属性在PropertyDialog中显示的描述
        /// </summary>
        public override string Description
        {
            // Uses the same caching as DisplayName, with an empty mLocalPropDesc meaning not
            // loaded yet. A description with no resource resolves to an empty string, so it is
            // looked up again on each read.
            get
            {
                // 判断属性描述是否为空
                if (string.IsNullOrEmpty(mLocalPropDesc))
                {
                    mLocalPropDesc = this.loadResourceString(base.Description);
                }

                return mLocalPropDesc;
            }
        }

        // 获得资源字符串方法
        protected string loadResourceString(string strId)
        {
            string strName = DbResourceUtil.GetString(strId);
            if (null == strName)
            {
                // Unlike the display name, a missing resource shows no description at all rather
                // than the id.
                strName = string.Empty;
            }
            return strName;
        }
    }
}
