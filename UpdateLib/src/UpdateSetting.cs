/*
 * Holds the update URL and scope that ReadSoft fills from XML elements.
 */
namespace UpdateLib
{
    public class UpdateSetting
    {
        public string UpdateUrl;
        public int Scope;
    }
}
