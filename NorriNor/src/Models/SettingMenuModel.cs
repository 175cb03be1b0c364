namespace NorriNor.Models
{
    /// <summary>
    /// One entry of the settings menu: its shown name and the key of its icon resource.
    /// </summary>
    public class SettingMenuModel
    {
        public string Name { get; set; }

        public string SourceKey { get; set; }
    }
}
