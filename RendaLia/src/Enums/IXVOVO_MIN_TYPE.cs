namespace RendaLia.Enums
{
    /// <summary>
    /// 时权
    /// </summary>
    public enum IXVOVO_MIN_TYPE
    {
        /// <summary>
        /// Same layout as IXVOVO_DAY_TYPE: zero is no certificate, two is expired.
        /// </summary>
        IXVOVO_MIN_TYPE_NO = 0,     //无证书
        IXVOVO_MIN_TYPE_OK,        //有证书
        IXVOVO_MIN_TYPE_OVER       //证书过期
    };
}
