using System.Resources;

namespace NorriNor.Properties
{
    /// <summary>
    /// Typed access to Resources.resx (embedded as NorriNor.Properties.Resources.resources): the
    /// word lists that SensitiveWordsHelper loads. Written by hand rather than generated from the
    /// .resx, because the WPF build's first compile pass does not see a generated class.
    /// </summary>
    internal class Resources
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("NorriNor.Properties.Resources", typeof(Resources).Assembly);

        internal static string 反动
        {
            get { return ResourceManager.GetString("反动"); }
        }

        internal static string 广告
        {
            get { return ResourceManager.GetString("广告"); }
        }

        internal static string 政治类
        {
            get { return ResourceManager.GetString("政治类"); }
        }

        internal static string 暴恐词库
        {
            get { return ResourceManager.GetString("暴恐词库"); }
        }

        internal static string 民生
        {
            get { return ResourceManager.GetString("民生"); }
        }

        internal static string 涉枪涉爆违法信息关键词
        {
            get { return ResourceManager.GetString("涉枪涉爆违法信息关键词"); }
        }

        internal static string 网址
        {
            get { return ResourceManager.GetString("网址"); }
        }

        internal static string 色情词库
        {
            get { return ResourceManager.GetString("色情词库"); }
        }

        internal static string 敏感词
        {
            get { return ResourceManager.GetString("敏感词"); }
        }
    }
}
