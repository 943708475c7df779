using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SyleZo.Service.Data {
    /// <summary>
    /// 代表網站的資料。
    /// </summary>
    [Table("WebSite")]
    public class WebSite {

        /// <summary>
        /// 取得或設定網站編號。
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int WebID { get; set; }

        /// <summary>
        /// 取得或設定網站名稱。
        /// </summary>
        [Required]
        [MaxLength(100)]
        public string WebName { get; set; }

        /// <summary>
        /// 取得或設定網站路徑。
        /// </summary>
        [Required]
        public string WebPath { get; set; }

        /// <summary>
        /// 取得或設定網站類型。
        /// </summary>
        [Required]
        [MaxLength(20)]
        public string WebType { get; set; }

        /// <summary>
        /// 取得或設定主機名稱。
        /// </summary>
        [Required]
        [MaxLength(100)]
        public string HostName { get; set; }

        /// <summary>
        /// 取得或設定埠號。
        /// </summary>
        [Required]
        public int Port { get; set; }

        /// <summary>
        /// 取得或設定是否自動切換埠號。
        /// </summary>
        [Required]
        public bool IsAutoSwitch { get; set; }

        /// <summary>
        /// 取得或設定是否啟動伺服器。
        /// </summary>
        [Required]
        public bool StartServer { get; set; }

        /// <summary>
        /// 取得或設定預設檔案。
        /// </summary>
        [MaxLength(100)]
        public string DefaultFile { get; set; }


    }


}
