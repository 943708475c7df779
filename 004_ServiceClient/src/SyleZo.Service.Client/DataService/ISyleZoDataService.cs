namespace SyleZo.Service.Client.DataService {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebSite", Namespace="http://schemas.datacontract.org/2004/07/SyleZo.Data.Entity")]
    [System.SerializableAttribute()]
    public partial class WebSite : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsAutoSwitchField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool StartServerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WebIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultFile {
            get {
                return this.DefaultFileField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultFileField, value) != true)) {
                    this.DefaultFileField = value;
                    this.RaisePropertyChanged("DefaultFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HostName {
            get {
                return this.HostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.HostNameField, value) != true)) {
                    this.HostNameField = value;
                    this.RaisePropertyChanged("HostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAutoSwitch {
            get {
                return this.IsAutoSwitchField;
            }
            set {
                if ((this.IsAutoSwitchField.Equals(value) != true)) {
                    this.IsAutoSwitchField = value;
                    this.RaisePropertyChanged("IsAutoSwitch");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Port {
            get {
                return this.PortField;
            }
            set {
                if ((this.PortField.Equals(value) != true)) {
                    this.PortField = value;
                    this.RaisePropertyChanged("Port");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool StartServer {
            get {
                return this.StartServerField;
            }
            set {
                if ((this.StartServerField.Equals(value) != true)) {
                    this.StartServerField = value;
                    this.RaisePropertyChanged("StartServer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WebID {
            get {
                return this.WebIDField;
            }
            set {
                if ((this.WebIDField.Equals(value) != true)) {
                    this.WebIDField = value;
                    this.RaisePropertyChanged("WebID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WebName {
            get {
                return this.WebNameField;
            }
            set {
                if ((object.ReferenceEquals(this.WebNameField, value) != true)) {
                    this.WebNameField = value;
                    this.RaisePropertyChanged("WebName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WebPath {
            get {
                return this.WebPathField;
            }
            set {
                if ((object.ReferenceEquals(this.WebPathField, value) != true)) {
                    this.WebPathField = value;
                    this.RaisePropertyChanged("WebPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string WebType {
            get {
                return this.WebTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.WebTypeField, value) != true)) {
                    this.WebTypeField = value;
                    this.RaisePropertyChanged("WebType");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Setting", Namespace="http://schemas.datacontract.org/2004/07/SyleZo.Data.Entity")]
    [System.SerializableAttribute()]
    public partial class Setting : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ClientGUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ServerHostNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ServerPortField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ShowDirectoryPageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseServerField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ClientGUID {
            get {
                return this.ClientGUIDField;
            }
            set {
                if ((this.ClientGUIDField.Equals(value) != true)) {
                    this.ClientGUIDField = value;
                    this.RaisePropertyChanged("ClientGUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServerHostName {
            get {
                return this.ServerHostNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerHostNameField, value) != true)) {
                    this.ServerHostNameField = value;
                    this.RaisePropertyChanged("ServerHostName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ServerPort {
            get {
                return this.ServerPortField;
            }
            set {
                if ((this.ServerPortField.Equals(value) != true)) {
                    this.ServerPortField = value;
                    this.RaisePropertyChanged("ServerPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ShowDirectoryPage {
            get {
                return this.ShowDirectoryPageField;
            }
            set {
                if ((this.ShowDirectoryPageField.Equals(value) != true)) {
                    this.ShowDirectoryPageField = value;
                    this.RaisePropertyChanged("ShowDirectoryPage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseServer {
            get {
                return this.UseServerField;
            }
            set {
                if ((this.UseServerField.Equals(value) != true)) {
                    this.UseServerField = value;
                    this.RaisePropertyChanged("UseServer");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DataService.ISyleZoDataService")]
    public interface ISyleZoDataService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/GetAllWebSiteList", ReplyAction="http://tempuri.org/ISyleZoDataService/GetAllWebSiteListResponse")]
        WebSite[] GetAllWebSiteList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/GetStartServerWebSiteIDList", ReplyAction="http://tempuri.org/ISyleZoDataService/GetStartServerWebSiteIDListResponse")]
        int[] GetStartServerWebSiteIDList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/GetWebSite", ReplyAction="http://tempuri.org/ISyleZoDataService/GetWebSiteResponse")]
        WebSite GetWebSite(int webID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/GetWebSiteByName", ReplyAction="http://tempuri.org/ISyleZoDataService/GetWebSiteByNameResponse")]
        WebSite GetWebSiteByName(string webName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/CheckWebSiteWebID", ReplyAction="http://tempuri.org/ISyleZoDataService/CheckWebSiteWebIDResponse")]
        bool CheckWebSiteWebID(int webID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/CheckWebSiteWebName", ReplyAction="http://tempuri.org/ISyleZoDataService/CheckWebSiteWebNameResponse")]
        bool CheckWebSiteWebName(string webName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/CheckWebSiteWebPath", ReplyAction="http://tempuri.org/ISyleZoDataService/CheckWebSiteWebPathResponse")]
        bool CheckWebSiteWebPath(string webPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/InsertWebSite", ReplyAction="http://tempuri.org/ISyleZoDataService/InsertWebSiteResponse")]
        void InsertWebSite(string webName, string webPath, string webType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/UpdateWebSite", ReplyAction="http://tempuri.org/ISyleZoDataService/UpdateWebSiteResponse")]
        void UpdateWebSite(int webID, string webName, string webPath, string webType, string hostName, int port, bool isAutoSwitch, string defaultFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/UpdateWebSiteHostSwitch", ReplyAction="http://tempuri.org/ISyleZoDataService/UpdateWebSiteHostSwitchResponse")]
        void UpdateWebSiteHostSwitch(int webID, string hostName, int port);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/UpdateWebSiteStartServer", ReplyAction="http://tempuri.org/ISyleZoDataService/UpdateWebSiteStartServerResponse")]
        void UpdateWebSiteStartServer(int webID, bool startServer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/DeleteWebSite", ReplyAction="http://tempuri.org/ISyleZoDataService/DeleteWebSiteResponse")]
        void DeleteWebSite(int webID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/GetSetting", ReplyAction="http://tempuri.org/ISyleZoDataService/GetSettingResponse")]
        Setting GetSetting();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoDataService/UpdateSetting", ReplyAction="http://tempuri.org/ISyleZoDataService/UpdateSettingResponse")]
        void UpdateSetting(bool showDirectoryPage, bool useServer, System.Guid clientGUID, string serverHostName, int serverPort);
    }
}
