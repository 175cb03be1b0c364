namespace RendaLia.Models
{
    /// <summary>
    /// A web token reply. Vwt is meaningful only when Result is true.
    /// </summary>
    public class WebTokenInfoModel
    {
        public string Vwt { get; set; }

        public bool Result { get; set; }
    }
}
