namespace SyleZo.Service.Client.HostService {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HostService.ISyleZoHostService")]
    public interface ISyleZoHostService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoHostService/StartWebSite", ReplyAction="http://tempuri.org/ISyleZoHostService/StartWebSiteResponse")]
        bool StartWebSite();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoHostService/StopWebSite", ReplyAction="http://tempuri.org/ISyleZoHostService/StopWebSiteResponse")]
        void StopWebSite();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoHostService/IsSyleZoListening", ReplyAction="http://tempuri.org/ISyleZoHostService/IsSyleZoListeningResponse")]
        bool IsSyleZoListening();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoHostService/GetServerHomePageUrl", ReplyAction="http://tempuri.org/ISyleZoHostService/GetServerHomePageUrlResponse")]
        string GetServerHomePageUrl();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoHostService/GetServerFilePath", ReplyAction="http://tempuri.org/ISyleZoHostService/GetServerFilePathResponse")]
        string GetServerFilePath();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoHostService/CloseWebSite", ReplyAction="http://tempuri.org/ISyleZoHostService/CloseWebSiteResponse")]
        void CloseWebSite();
    }
}
