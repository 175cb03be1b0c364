namespace RendaLia.Enums
{
    /// <summary>
    /// 天权
    /// </summary>
    public enum IXVOVO_DAY_TYPE
    {
        /// <summary>
        /// Zero means no certificate, so a default value reports none rather than expired.
        /// </summary>
        IXVOVO_DAY_TYPE_NO = 0,     //无证书
        IXVOVO_DAY_TYPE_OK,        //有证书
        IXVOVO_DAY_TYPE_OVER       //证书过期
    };
}
