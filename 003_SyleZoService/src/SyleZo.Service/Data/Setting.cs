using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SyleZo.Service.Data {
    /// <summary>
    /// 代表設定的資料。
    /// </summary>
    [Table("Setting")]
    public class Setting {

        /// <summary>
        /// 取得或設定設定編號。
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int SettingID { get; set; }

        /// <summary>
        /// 取得或設定是否顯示目錄頁。
        /// </summary>
        [Required]
        public bool ShowDirectoryPage { get; set; }

        /// <summary>
        /// 取得或設定是否使用伺服器服務。
        /// </summary>
        [Required]
        public bool UseServer { get; set; }

        /// <summary>
        /// 取得或設定用戶端唯一編號。
        /// </summary>
        [Required]
        public Guid ClientGUID { get; set; }

        /// <summary>
        /// 取得或設定伺服器主機名稱。
        /// </summary>
        [Required]
        [MaxLength(100)]
        public string ServerHostName { get; set; }

        /// <summary>
        /// 取得或設定伺服器埠號。
        /// </summary>
        [Required]
        public int ServerPort { get; set; }


    }


}
