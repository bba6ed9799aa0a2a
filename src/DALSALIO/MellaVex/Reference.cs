/*
 * Declares a WCF service contract with one LicenseRequest operation, which takes four strings and
 * returns a string. It also declares a client class that forwards each call through the channel
 * its ClientBase base provides.
 */
namespace ZenviNia.MellaVex {
    
    
    /// <summary>
    /// ConfigurationName ties this contract to the endpoint entries that the constructors taking no
    /// arguments or an endpoint name look up in the application configuration.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="MellaVex.IServiceGGServer")]
    public interface IServiceGGServer {
        
        /// <summary>
        /// The Action and ReplyAction strings must match the service's contract for the request to
        /// be dispatched.
        /// </summary>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceGGServer/LicenseRequest", ReplyAction="http://tempuri.org/IServiceGGServer/LicenseRequestResponse")]
        string LicenseRequest(string client, string xmlString, string appName, string userName);
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceGGServerClient : global::System.ServiceModel.ClientBase<IServiceGGServer>, IServiceGGServer {
        
        /// <summary>
        /// Uses the endpoint configured for IServiceGGServer in the application configuration.
        /// </summary>
        public ServiceGGServerClient() {
        }
        
        public ServiceGGServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceGGServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceGGServerClient(string endpointConfigurationName, global::System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Needs no configuration entry, because the binding and address are supplied in code.
        /// </summary>
        public ServiceGGServerClient(global::System.ServiceModel.Channels.Binding binding, global::System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// The call goes through ClientBase.Channel, and faults and communication errors reach the
        /// caller.
        /// </summary>
        public string LicenseRequest(string client, string xmlString, string appName, string userName) {
            return base.Channel.LicenseRequest(client, xmlString, appName, userName);
        }
    }
}
