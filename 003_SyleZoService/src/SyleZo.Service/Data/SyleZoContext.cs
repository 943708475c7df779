using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.Data.Common;
using System.Configuration;

namespace SyleZo.Service.Data {
    /// <summary>
    /// SyleZo 資料庫內容。
    /// </summary>
    public class SyleZoContext : DbContext {

        /// <summary>
        /// 初始化 SyleZo 資料庫內容 <see cref="SyleZoContext" /> 類別之新執行個體。
        /// </summary>
        public SyleZoContext()
            : base(CreateConnection(), true) {

        }

        /// <summary>
        /// 建立資料庫連線。
        /// </summary>
        /// <returns>資料庫連線。</returns>
        private static DbConnection CreateConnection() {
            var connectionStringEntry = ConfigurationManager.ConnectionStrings["SyleZoContext"];
            string connectionString = connectionStringEntry.ConnectionString.Replace("{BaseDirectory}", AppDomain.CurrentDomain.BaseDirectory.TrimEnd("\\".ToCharArray()));
            return new SQLiteConnection(connectionString);
        }

        /// <summary>
        /// 取得或設定網站資料物件。
        /// </summary>
        public DbSet<WebSite> WebSite { get; set; }

        /// <summary>
        /// 取得或設定設定資料物件。
        /// </summary>
        public DbSet<Setting> Setting { get; set; }


    }


}
