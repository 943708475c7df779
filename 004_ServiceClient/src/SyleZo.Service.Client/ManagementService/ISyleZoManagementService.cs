namespace SyleZo.Service.Client.ManagementService {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StartServerResultType", Namespace="http://schemas.datacontract.org/2004/07/SyleZo.Service")]
    public enum StartServerResultType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Fail = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PathNotExist = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SuccessLocal = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PortAlreadyInUse = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AssemblyVersionIsLess35 = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ManagementService.ISyleZoManagementService")]
    public interface ISyleZoManagementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoManagementService/StartServer", ReplyAction="http://tempuri.org/ISyleZoManagementService/StartServerResponse")]
        StartServerResultType StartServer(int webID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyleZoManagementService/StopServer", ReplyAction="http://tempuri.org/ISyleZoManagementService/StopServerResponse")]
        void StopServer(int webID);
    }
}
