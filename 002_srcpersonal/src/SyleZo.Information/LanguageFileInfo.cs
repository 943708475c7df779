namespace SyleZo.Information
{
    /// <summary>
    /// 語言檔資訊。
    /// </summary>
    public class LanguageFileInfo
    {
        /// <summary>
        /// 語言檔名稱 (例如 en-US)。
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 語言的顯示名稱。
        /// </summary>
        public string CultureName { get; set; }
    }
}
