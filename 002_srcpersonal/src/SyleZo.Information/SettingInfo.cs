namespace SyleZo.Information
{
    /// <summary>
    /// 桌面程式的設定。
    /// </summary>
    public class SettingInfo
    {
        /// <summary>
        /// 介面語言 (語言檔名稱，例如 en-US)。
        /// </summary>
        public string Language { get; set; }
    }
}
