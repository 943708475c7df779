using System.Runtime.Serialization;

// WebSite 與 Setting 在網路上使用用戶端資料合約的命名空間。
[assembly: ContractNamespace("http://schemas.datacontract.org/2004/07/SyleZo.Data.Entity", ClrNamespace = "SyleZo.Service.Data")]
