/*
 * PascalCase copy of RecvWebToken: a Vwt string plus a bool Result.
 */
namespace XmppService.Model
{
    public class WebTokenInfoModel
    {
        public string Vwt { get; set; }
        public bool Result { get; set; }
    }
}
