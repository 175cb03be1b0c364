namespace RendaLia.Models.Json.Generalbusiness
{
    /// <summary>
    /// Web token reply. Check return_code before using vwt.
    /// </summary>
    internal class RecvWebToken
    {
        /// <summary>
        /// webtoken 获取失败 返回空
        /// </summary>
        public string vwt { get; set; }

        /// <summary>
        /// 返回码 true成功
        /// </summary>
        public bool return_code { get; set; }
    }
}
