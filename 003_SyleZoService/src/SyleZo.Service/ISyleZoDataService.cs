/*
 * Defines a WCF service contract for reading, checking, adding, changing and removing website
 * records, and for reading and updating a single settings record. Clients see only the methods
 * marked OperationContract.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

using SyleZo.Service.Data;

namespace SyleZo.Service
{
    /// <summary>
    /// SyleZoData 服务
    /// </summary>
    [ServiceContract]
    public interface ISyleZoDataService
    {
        #region ISyleZoDataService 成员

        [OperationContract]
        IEnumerable<WebSite> GetAllWebSiteList();

        /// <summary>
        /// Returns only IDs rather than WebSite records; GetWebSite turns one of these IDs into a
        /// full record.
        /// </summary>
        [OperationContract]
        IEnumerable<int> GetStartServerWebSiteIDList();

        [OperationContract]
        WebSite GetWebSite(int webID);

        [OperationContract]
        WebSite GetWebSiteByName(string webName);

        [OperationContract]
        bool CheckWebSiteWebID(int webID);

        [OperationContract]
        bool CheckWebSiteWebName(string webName);

        [OperationContract]
        bool CheckWebSiteWebPath(string webPath);

        [OperationContract]
        void InsertWebSite(string webName, string webPath, string webType);

        /// <summary>
        /// Takes every editable field of a site at once, while UpdateWebSiteHostSwitch and
        /// UpdateWebSiteStartServer each take only a subset of these fields.
        /// </summary>
        [OperationContract]
        void UpdateWebSite(int webID, string webName, string webPath, string webType, string hostName, int port, bool isAutoSwitch, string defaultFile);

        [OperationContract]
        void UpdateWebSiteHostSwitch(int webID, string hostName, int port);

        [OperationContract]
        void UpdateWebSiteStartServer(int webID, bool startServer);

        [OperationContract]
        void DeleteWebSite(int webID);

        [OperationContract]
        Setting GetSetting();

        /// <summary>
        /// Takes the settings as separate values, even though GetSetting returns them as one
        /// Setting object.
        /// </summary>
        [OperationContract]
        void UpdateSetting(bool showDirectoryPage, bool useServer, Guid clientGUID, string serverHostName, int serverPort);

        #endregion
    }
}
