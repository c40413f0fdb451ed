namespace Raltalin.Dto
{
    /// <summary>One program setting of the data file, by name.</summary>
    public class ApplicationSettingsDto
    {
        public string SettingName { get; set; }
        public string SettingValue { get; set; }
    }
}
