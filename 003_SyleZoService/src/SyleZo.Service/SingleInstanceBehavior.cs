/*
 * Makes a WCF service host serve every call with one object supplied by the caller. As a service
 * behaviour, it installs itself as the instance provider on each endpoint dispatcher of the host.
 * As that provider, it returns the object given to its constructor and never releases it. The host
 * must receive the behaviour before it opens, because ApplyDispatchBehavior runs while the
 * dispatchers are built.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace SyleZo.Service {
    /// <summary>
    /// 讓同一個服務執行個體服務所有工作階段的服務行為。
    /// </summary>
    public class SingleInstanceBehavior : IServiceBehavior, IInstanceProvider {

        /// <summary>
        /// 代表服務執行個體的欄位。
        /// </summary>
        private object _instance;

        /// <summary>
        /// 初始化 <see cref="SingleInstanceBehavior" /> 類別之新執行個體。
        /// </summary>
        /// <param name="instance">服務執行個體。</param>
        public SingleInstanceBehavior(object instance) {
            _instance = instance;
        }

        #region IServiceBehavior 成員

        /// <summary>
        /// 將執行個體提供者套用到服務的所有端點。
        /// </summary>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {
            // Every endpoint of every channel dispatcher gets this provider, so no endpoint falls
            // back to the host's own instancing.
            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers) {
                foreach (EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints) {
                    endpointDispatcher.DispatchRuntime.InstanceProvider = this;
                }
            }
        }

        /// <summary>
        /// The behaviour adds nothing to the bindings and checks nothing; this member and Validate
        /// are empty.
        /// </summary>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {
        }

        #endregion

        #region IInstanceProvider 成員

        /// <summary>
        /// 回傳同一個服務執行個體。
        /// </summary>
        public object GetInstance(InstanceContext instanceContext) {
            // Both overloads ignore the context and the message and return the same object each
            // time.
            return _instance;
        }

        /// <summary>
        /// 回傳同一個服務執行個體。
        /// </summary>
        public object GetInstance(InstanceContext instanceContext, Message message) {
            return _instance;
        }

        /// <summary>
        /// 服務執行個體由程式保有，不釋放。
        /// </summary>
        public void ReleaseInstance(InstanceContext instanceContext, object instance) {
        }

        #endregion

    }


}
