using System.ServiceModel;

namespace SyleZo.Service
{
    /// <summary>
    /// SyleZo 管理服务
    /// </summary>
    [ServiceContract]
    public interface ISyleZoManagementService
    {
        #region ISyleZoManagementService 成员

        /// <summary>
        /// Two result values mean success, Success and SuccessLocal, so a check for Success alone
        /// misses a local start.
        /// </summary>
        [OperationContract]
        StartServerResultType StartServer(int webID);

        [OperationContract]
        void StopServer(int webID);

        #endregion
    }

    /// <summary>
    /// 启动网站结果类型
    /// </summary>
    public enum StartServerResultType : int
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 失败
        /// </summary>
        Fail = 1,

        /// <summary>
        /// 根目录不存在
        /// </summary>
        PathNotExist = 2,

        /// <summary>
        /// 成功启动本地站点
        /// </summary>
        SuccessLocal = 3
    }
}
