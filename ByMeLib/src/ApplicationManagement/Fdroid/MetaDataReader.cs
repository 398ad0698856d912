/*
 * Downloads an F-Droid style index XML from the backend and turns it into RemoteAppInfo objects,
 * each holding its PackageModel versions. GetAppsAsync is the entry point: GetXmlAsync fetches the
 * document, and ParseIndexXml runs as its continuation. ParseIndexXml walks each application
 * element, and GetPackages with its helpers reads each package child. Network failures and
 * malformed entries are logged and absorbed, so callers mostly get an empty or partial list rather
 * than an exception. GetSuggestedVersion then picks the package with the highest version code from
 * an app's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Comm;
using Comm.Common;
using Comm.Log;

namespace ByMeLib.ApplicationManagement.Fdroid
{
    /// <summary>
    /// Class to read and get app data from fdroid xml on remote app
    /// </summary>
    public class MetadataReader
    {
        /// <summary>
        /// Holds the list produced by the latest GetAppsAsync call; each call replaces it rather
        /// than merging into it.
        /// </summary>
        private List<RemoteAppInfo> _applications;

        /// <summary>
        /// Continuation of GetXmlAsync that builds one RemoteAppInfo per application element under
        /// the first fdroid node. An entry is kept if at least one of these is present: id, a
        /// non-empty package list, icon or name. For example, an application carrying only a name
        /// element is kept with AppPackageName "no name" and a null IconSource. When the download
        /// failed the document is empty, SelectNodes finds no fdroid node, apps stays null and an
        /// empty list comes back.
        /// </summary>
        private List<RemoteAppInfo> ParseIndexXml(Task<XmlDocument> args)
        {
            List<RemoteAppInfo> result = new List<RemoteAppInfo>();
            // A continuation only starts once the task has finished, so reading Result here does
            // not wait.
            XmlDocument doc = args?.Result;

            // Serializes the whole document to a string only to write it to the debug trace;
            // parsing below does not use this text.
            using (var sw = new System.IO.StringWriter())
            {
                using (var xw = XmlWriter.Create(sw))
                {
                    doc?.WriteTo(xw);
                    xw.Flush();
                    LogBroker.Instance.TraceDebug(sw.GetStringBuilder().ToString());
                }
            }
            try
            {
                // Only direct application children of the first fdroid node are read; a null at
                // any step of this chain leaves apps null.
                XmlNodeList apps = doc?.SelectNodes("fdroid")?[0]?.SelectNodes("application");
                if (apps != null)
                {
                    foreach (var node in apps)
                    {
                        RemoteAppInfo app = new RemoteAppInfo();
                        XmlNode appNode = node as XmlNode;
                        if (appNode != null)
                        {
                            bool isValidApp = false;
                            string name = appNode.Attributes?["id"]?.Value;
                            if (name != null)
                            {
                                app.AppPackageName = name;
                                LogBroker.Instance.TraceError("appname"+name);
                                isValidApp = true;
                            }
                            else
                            {
                                LogBroker.Instance.TraceError($"no name in application node, id value is null");
                                // Placeholder so later log lines have a name to show; it does not
                                // by itself make the entry valid.
                                app.AppPackageName = "no name";
                            }

                            app.Versions = GetPackages(appNode);
                            // The lifted comparison is false both for an empty list and for null,
                            // which GetPackages returns after an exception.
                            if (app.Versions?.Count > 0)
                            {
                                isValidApp = true;
                                LogBroker.Instance.TraceError("versions count > 0");                              
                            }

                            // Only the first icon child's text is used; an empty element still
                            // counts as present, because only null is rejected.
                            string iconSource = appNode.SelectNodes("icon")?[0]?.InnerText;
                            if (iconSource != null)
                            {
                                app.IconSource = iconSource;
                                LogBroker.Instance.TraceError("icon source");
                                isValidApp = true;
                            }
                            else
                            {
                                LogBroker.Instance.TraceError($"invalid icon in App {app.AppPackageName}, icon value is null");
                            }

                            string appName = appNode.SelectNodes("name")?[0]?.InnerText;
                            if (appName != null)
                            {
                                app.AppName = appName;
                                LogBroker.Instance.TraceError("app name");
                                isValidApp = true;
                            }
                            else
                            {
                                LogBroker.Instance.TraceError($"invalid appName in App {app.AppPackageName}, name value is null");
                            }


                            if (isValidApp)
                            {
                                result.Add(app);
                            }
                            else
                            {
                                LogBroker.Instance.TraceDebug("avoid to add empty app");
                            }


                        }
                        else
                        {
                            LogBroker.Instance.TraceDebug("No application node in index.xml file");
                        }
                    }
                }
                else
                {
                    LogBroker.Instance.TraceDebug("apps is null");
                }
            }
            catch (Exception e)
            {
                // An exception ends the whole loop, so applications added so far stay in the
                // result and the remaining ones are dropped.
                LogBroker.Instance.TraceError($"no fdroid node -> ex {e}");
            }

            return result;
        }

        /// <summary>
        /// Builds one PackageModel per package child of the application node, in document order.
        /// Returns an empty list when there are none. Returns null if reading any package throws,
        /// for example on a versioncode whose text is not a number, so one bad package discards
        /// every version of that app.
        /// </summary>
        private List<PackageModel> GetPackages(XmlNode appNode)
        {
            List<PackageModel> packages = new List<PackageModel>();
            try
            {
                // A relative name in SelectNodes matches only direct children, while the helpers
                // below search all descendants of each package element.
                XmlNodeList packNodes = appNode.SelectNodes("package");
                if (packNodes != null)
                {
                    foreach (XmlNode packNode in packNodes)
                    {
                        XmlElement package = packNode as XmlElement;
                        if (package != null)
                        {
                            PackageModel pack = new PackageModel
                            {
                                VersionCode = GetVersionCode(package),
                                AddedDate = GetAttribute(package, "added"),
                                VersionName = GetAttribute(package, "version"),
                                ApkName = GetAttribute(package, "apkname")
                            };
                            packages.Add(pack);
                        }
                        else
                        {
                            LogBroker.Instance.TraceDebug("invalid package node");
                        }
                    }
                }
                else
                {
                    LogBroker.Instance.TraceDebug("packages is null");
                }
            }
            catch (Exception e)
            {
                LogBroker.Instance.TraceError($"error parsing index.xml <application ...> ex -> {e}");
                packages = null;
            }

            return packages;
        }

        /// <summary>
        /// Returns the numeric text of the first versioncode element under the package, so "42"
        /// gives 42, or -1 when that element is missing. Non-numeric or out-of-range text makes
        /// Convert.ToInt64 throw an exception that is not caught here and reaches GetPackages. A -1
        /// code ranks below any real code in GetSuggestedVersion.
        /// </summary>
        private long GetVersionCode(XmlElement package)
        {
            try
            {
                // The XmlNodeList indexer returns null for an empty list, which the null check
                // below relies on.
                XmlNode versionCodeNode = package.GetElementsByTagName("versioncode")[0];
                if (versionCodeNode == null)
                {
                    LogBroker.Instance.TraceError("invalid versionCode inside package in index.xml, versioncode is missing");
                    return -1;
                }
                return Convert.ToInt64(versionCodeNode.InnerText);
            }
            catch (IndexOutOfRangeException ex)
            {
                LogBroker.Instance.TraceError($"invalid versionCode inside package in index.xml ex -> {ex}");
                return -1;
            }
        }

        /// <summary>
        /// Reads the inner text of the first descendant element whose tag is attributeKey, not an
        /// XML attribute, so "added" reads an added element. Returns null when no such element
        /// exists.
        /// </summary>
        private string GetAttribute(XmlElement package, string attributeKey)
        {
            string attribute = null;
            try
            {
                attribute = package.GetElementsByTagName(attributeKey)[0]?.InnerText;
            }
            catch (IndexOutOfRangeException ex)
            {
                LogBroker.Instance.TraceError($"invalid {attributeKey} inside package in index.xml ex -> {ex}");
            }
            return attribute;
        }

        /// <summary>
        /// Fetches the index over HTTP into a new XmlDocument. If the status is not OK, the stream
        /// is null or the request throws, the document is returned empty. The caller therefore
        /// cannot tell a failed download from an index with no applications.
        /// </summary>
        private async Task<XmlDocument> GetXmlAsync()
        {
            string url = Comm.Backend.Endpoint.FdroidXmlPath;
            // When a device serial is known it is appended as the duid query parameter, giving the
            // index path followed by "?duid=" and the serial.
            if (!string.IsNullOrEmpty(Comm.IPConnector.Info.DeviceSerial))
            {
                url = Comm.Backend.Endpoint.FdroidXmlPath + "?duid=" + Comm.IPConnector.Info.DeviceSerial;
            }

            XmlDocument xmlDoc = new XmlDocument();

            // The as cast yields null for a URL whose scheme does not produce an HTTP request;
            // then no request is sent and the empty document is returned.
            HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;

            if (webRequest != null)
            {
                try
                {
                    webRequest.Timeout = 5000;
                    using (var webResponse = await webRequest.GetResponseAsync()
                        .ConfigureAwait(true) as HttpWebResponse)
                    {
                        if (webResponse?.StatusCode == HttpStatusCode.OK)
                        {
                            LogBroker.Instance.TraceDebug("downloaded index.xml from repo " + url);
                            var responseStream = webResponse.GetResponseStream();
                            if (responseStream != null)
                            {
                                // Malformed XML makes Load throw; the catch below logs it and the
                                // method still returns xmlDoc.
                                xmlDoc.Load(responseStream);

                            }
                            else
                            {
                                LogBroker.Instance.TraceDebug("null stream from response");
                            }

                        }
                        else
                        {
                            LogBroker.Instance.TraceDebug(
                                $" {webResponse?.StatusCode} bad response from repo {url} :( ");

                        }
                    }
                }
                catch (Exception e)
                {
                    Utils.TraceException(e);
                }
            }

            return xmlDoc;
        }

        /// <summary>
        /// Public entry point: downloads and parses the index, stores the list in _applications and
        /// returns it. Parsing starts only after the download task has completed, because it is
        /// chained with ContinueWith.
        /// </summary>
        public async Task<List<RemoteAppInfo>> GetAppsAsync()
        {

           var apps = await GetXmlAsync()
                .ContinueWith<List<RemoteAppInfo>>(ParseIndexXml)
                .ConfigureAwait(true);
           _applications = apps;

            return _applications;
        }
    }

    /// <summary>
    /// One application entry from the index; a property stays null when its element was absent,
    /// except AppPackageName, which falls back to "no name".
    /// </summary>
    public class RemoteAppInfo
    {
        public string IconSource { get; set; }
        public string AppName { get; set; }
        public string AppPackageName { get; set; }
        public List<PackageModel> Versions { get; set; }

        /// <summary>
        /// Returns the package with the highest VersionCode and keeps the earliest one on ties, so
        /// for codes 3, 7, 7, 5 the first 7 wins. Returns null when Versions is null or empty.
        /// </summary>
        public PackageModel GetSuggestedVersion()
        {
            var version = Versions?.FirstOrDefault();
            if (Versions != null)
            {
                foreach (var appVersion in Versions)
                {
                    if (version != null && appVersion.VersionCode > version.VersionCode)
                    {
                        version = appVersion;
                    }
                }
            }

            return version;
        }

    }

    /// <summary>
    /// One package element of an application; VersionCode is -1 when its versioncode element is
    /// missing, and the string properties are null when their elements are absent.
    /// </summary>
    public class PackageModel
    {
        public string VersionName { get; set; }
        public long VersionCode { get; set; }
        public string AddedDate { get; set; }
        public string ApkName { get; set; }
    }
}
