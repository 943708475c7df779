namespace SyleZo.Service.Client.DataService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SyleZoDataServiceClient : System.ServiceModel.ClientBase<ISyleZoDataService>, ISyleZoDataService {
        
        public SyleZoDataServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(SyleZo.Service.Client.EndpointUtility.GetEndpoint(typeof(ISyleZoDataService), binding, remoteAddress)) {
        }
        
        public WebSite[] GetAllWebSiteList() {
            return base.Channel.GetAllWebSiteList();
        }
        
        public int[] GetStartServerWebSiteIDList() {
            return base.Channel.GetStartServerWebSiteIDList();
        }
        
        public WebSite GetWebSite(int webID) {
            return base.Channel.GetWebSite(webID);
        }
        
        public WebSite GetWebSiteByName(string webName) {
            return base.Channel.GetWebSiteByName(webName);
        }
        
        public bool CheckWebSiteWebID(int webID) {
            return base.Channel.CheckWebSiteWebID(webID);
        }
        
        public bool CheckWebSiteWebName(string webName) {
            return base.Channel.CheckWebSiteWebName(webName);
        }
        
        public bool CheckWebSiteWebPath(string webPath) {
            return base.Channel.CheckWebSiteWebPath(webPath);
        }
        
        public void InsertWebSite(string webName, string webPath, string webType) {
            base.Channel.InsertWebSite(webName, webPath, webType);
        }
        
        public void UpdateWebSite(int webID, string webName, string webPath, string webType, string hostName, int port, bool isAutoSwitch, string defaultFile) {
            base.Channel.UpdateWebSite(webID, webName, webPath, webType, hostName, port, isAutoSwitch, defaultFile);
        }
        
        public void UpdateWebSiteHostSwitch(int webID, string hostName, int port) {
            base.Channel.UpdateWebSiteHostSwitch(webID, hostName, port);
        }
        
        public void UpdateWebSiteStartServer(int webID, bool startServer) {
            base.Channel.UpdateWebSiteStartServer(webID, startServer);
        }
        
        public void DeleteWebSite(int webID) {
            base.Channel.DeleteWebSite(webID);
        }
        
        public Setting GetSetting() {
            return base.Channel.GetSetting();
        }
        
        public void UpdateSetting(bool showDirectoryPage, bool useServer, System.Guid clientGUID, string serverHostName, int serverPort) {
            base.Channel.UpdateSetting(showDirectoryPage, useServer, clientGUID, serverHostName, serverPort);
        }
    }
    
    public partial class WebSite {
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    public partial class Setting {
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
namespace SyleZo.Service.Client.ManagementService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SyleZoManagementServiceClient : System.ServiceModel.ClientBase<ISyleZoManagementService>, ISyleZoManagementService {
        
        public SyleZoManagementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(SyleZo.Service.Client.EndpointUtility.GetEndpoint(typeof(ISyleZoManagementService), binding, remoteAddress)) {
        }
        
        public StartServerResultType StartServer(int webID) {
            return base.Channel.StartServer(webID);
        }
        
        public void StopServer(int webID) {
            base.Channel.StopServer(webID);
        }
    }
}
namespace SyleZo.Service.Client.HostService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SyleZoHostServiceClient : System.ServiceModel.ClientBase<ISyleZoHostService>, ISyleZoHostService {
        
        public SyleZoHostServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(SyleZo.Service.Client.EndpointUtility.GetEndpoint(typeof(ISyleZoHostService), binding, remoteAddress)) {
            // Opening a named pipe fails until the host listens; BasicHttp (Mono) opens without connecting, so try the port.
            System.Uri uri = this.Endpoint.Address.Uri;
            if (uri.Scheme == System.Uri.UriSchemeHttp) {
                this.InnerChannel.Opening += (sender, e) => {
                    try {
                        using (var tcp = new System.Net.Sockets.TcpClient()) {
                            tcp.Connect(uri.Host, uri.Port);
                        }
                    }
                    catch (System.Net.Sockets.SocketException exception) {
                        throw new System.ServiceModel.EndpointNotFoundException(exception.Message, exception);
                    }
                };
            }
        }
        
        public bool StartWebSite() {
            return base.Channel.StartWebSite();
        }
        
        public void StopWebSite() {
            base.Channel.StopWebSite();
        }
        
        public bool IsSyleZoListening() {
            return base.Channel.IsSyleZoListening();
        }
        
        public string GetServerHomePageUrl() {
            return base.Channel.GetServerHomePageUrl();
        }
        
        public string GetServerFilePath() {
            return base.Channel.GetServerFilePath();
        }
        
        public void CloseWebSite() {
            base.Channel.CloseWebSite();
        }
    }
}
