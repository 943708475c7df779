/*
 * Supplies the Entity Framework 6 context for the service's SQLite database, which holds the
 * WebSite and Setting tables. The static constructor runs once, before the first instance is made.
 * It turns off EF's database initializer and creates both tables with the hand-written script, so
 * the schema never depends on EF. Both the script's connection and the one each instance owns come
 * from CreateConnection, which reads the configured connection string and fills in the
 * application's base directory.
 */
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
        /// 建立資料表的 SQL 指令碼（EF6 無法建立 SQLite 資料表）。
        /// </summary>
        private const string CreateTableScript = @"
CREATE TABLE IF NOT EXISTS ""WebSite"" (
    ""WebID"" int NOT NULL PRIMARY KEY,
    ""WebName"" nvarchar(100) NOT NULL,
    ""WebPath"" nvarchar NOT NULL,
    ""WebType"" nvarchar(20) NOT NULL,
    ""HostName"" nvarchar(100) NOT NULL,
    ""Port"" int NOT NULL,
    ""IsAutoSwitch"" bit NOT NULL,
    ""StartServer"" bit NOT NULL,
    ""DefaultFile"" nvarchar(100) NULL);
CREATE TABLE IF NOT EXISTS ""Setting"" (
    ""SettingID"" int NOT NULL PRIMARY KEY,
    ""ShowDirectoryPage"" bit NOT NULL,
    ""UseServer"" bit NOT NULL,
    ""ClientGUID"" uniqueidentifier NOT NULL,
    ""ServerHostName"" nvarchar(100) NOT NULL,
    ""ServerPort"" int NOT NULL);";

        /// <summary>
        /// 第一次使用時建立資料表，並關閉 EF 的資料庫初始設定。
        /// </summary>
        static SyleZoContext() {
            // Passing null stops EF from creating or checking the database, so the schema comes
            // only from the script below. Its IF NOT EXISTS clauses make later runs leave existing
            // tables and rows alone.
            Database.SetInitializer<SyleZoContext>(null);
            using (DbConnection connection = CreateConnection()) {
                connection.Open();
                using (DbCommand command = connection.CreateCommand()) {
                    command.CommandText = CreateTableScript;
                    // Any failure here, such as a missing connection string, surfaces as a
                    // TypeInitializationException on first use of the class.
                    command.ExecuteNonQuery();
                }
            }
        }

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
            // The placeholder becomes the base directory without its trailing separator. For
            // example, C:\App\ becomes C:\App, so a string written as {BaseDirectory}\file yields
            // exactly one separator.
            string connectionString = connectionStringEntry.ConnectionString.Replace("{BaseDirectory}", AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar));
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
