/*
 * Registers SQLite with Entity Framework in code. The ADO.NET factory is registered under
 * System.Data.SQLite and the EF6 factory under System.Data.SQLite.EF6, with both names sharing one
 * provider-services object. The class also acts as the resolver that chooses the factory for a
 * given live connection.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace SyleZo.Service.Data {
    /// <summary>
    /// SyleZo 資料庫設定，以程式碼註冊 SQLite 提供者。
    /// </summary>
    public class SyleZoDbConfiguration : DbConfiguration, IDbProviderFactoryResolver {

        /// <summary>
        /// 初始化 SyleZo 資料庫設定 <see cref="SyleZoDbConfiguration" /> 類別之新執行個體。
        /// </summary>
        public SyleZoDbConfiguration() {
            // The provider services are taken from the EF6 factory and registered under both
            // invariant names below.
            var providerServices = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", providerServices);
            SetProviderServices("System.Data.SQLite.EF6", providerServices);
            // Registering this instance as the resolver sends factory lookups for a connection to
            // ResolveProviderFactory.
            SetProviderFactoryResolver(this);
        }

        /// <summary>
        /// 取得資料庫連線的提供者處理站。
        /// </summary>
        /// <param name="connection">資料庫連線。</param>
        /// <returns>SQLite 連線回傳 <see cref="SQLiteFactory.Instance" />，EF 連線回傳 <see cref="EntityProviderFactory.Instance" />。</returns>
        public DbProviderFactory ResolveProviderFactory(DbConnection connection) {
            // Entity connections are checked first; a connection that is neither an entity nor a
            // SQLite connection gets null.
            if (connection is EntityConnection) {
                return EntityProviderFactory.Instance;
            }

            return connection is SQLiteConnection ? SQLiteFactory.Instance : null;
        }


    }


}
