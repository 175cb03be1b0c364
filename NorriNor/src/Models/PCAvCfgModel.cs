namespace NorriNor.Models
{
    /// <summary>
    /// Body of the request for the PC audio and video settings (restapi/viidev/getPCAvCfgSettingsSettings).
    /// </summary>
    public class PCAvCfgModel
    {
        public string mainboard { get; set; }
    }
}
