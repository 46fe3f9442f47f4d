/*
 * Holds the application's configuration as public static fields, which reflection fills from a
 * flat XML file and writes back to one. LoadSettings matches each child element of the AppSettings
 * root to a field by name and converts the element's text according to the field's type.
 * SaveSettings writes each public static field out as an element. The settings wrapper classes
 * copy these fields only when IsLoaded is true, so LoadSettings has to run before those classes
 * are constructed, or they keep their default values.
 */
namespace VELRALIX.Client.Settings
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    public static class AppSettings
    {
        public static string Language;
        public static string LogDir;
        public static string ClientName;
        public static string InputDir;
        public static string OutputDir;
        public static string SentDir;
        public static int TimerInterval;
        public static string InputFilesEncoding;
        public static string OutputFilesEncoding;
        public static bool IsRollDate;
        public static bool IsMoveRejected;
        public static string UserCertNum;
        public static string ServerCertFile;
        public static bool IsUserCert;
        public static string ServiceEndPoint;
        public static string ProxyAddress;
        public static int ProxyPort;
        public static string ProxyLogin;
        public static string ProxyPassword;
        public static string ProxyDomain;
        public static bool IsProxyAccess;
        public static bool IsProxyPreAuth;
        public static bool IsUseDefaultProxySettings;
        public static bool IsFix417Error;
        public static bool IsStopOnCriticalError;
        public static bool IsAutoProcessingOn;
        public static bool IsSaveSignedMessage;

        public static bool IsLoaded { get; private set; }

        public static bool LoadSettings(string configFileName)
        {
            var fields = typeof(AppSettings).GetFields(BindingFlags.Static | BindingFlags.Public);
            try
            {
                var xdoc = XDocument.Load(configFileName);
                foreach (var x in xdoc.Elements("AppSettings").Elements())
                {
                    // Names compare case-insensitively, so an element named logdir sets LogDir;
                    // elements that match no field are skipped.
                    var field = fields.FirstOrDefault(f => f.Name.ToLower() == x.Name.ToString().ToLower());
                    if (field != null)
                    {
                        // Only string, int and bool fields are set. If a value fails to parse, the
                        // field keeps its previous value; for example, a ProxyPort element holding
                        // abc leaves ProxyPort unchanged.
                        switch (field.FieldType.ToString())
                        {
                            case "System.String":
                                field.SetValue(null, x.Value);
                                break;
                            case "System.Int32":
                                try
                                {
                                    field.SetValue(null, int.Parse(x.Value));
                                }
                                catch
                                {
                                }
                                break;
                            case "System.Boolean":
                                try
                                {
                                    field.SetValue(null, bool.Parse(x.Value));
                                }
                                catch
                                {
                                }
                                break;
                        }
                    }
                }
                // IsLoaded becomes true even if some values were skipped. Only an exception
                // outside the per-value parsing, such as a missing or malformed file, makes it
                // false.
                IsLoaded = true;
                return true;
            }
            catch
            {
                IsLoaded = false;
                return false;
            }
        }

        public static bool SaveSettings(string fileName)
        {
            var fields = typeof(AppSettings).GetFields(BindingFlags.Static | BindingFlags.Public);
            var xdoc = new XDocument();
            var root = new XElement("AppSettings");
            xdoc.Add(root);
            try
            {
                foreach (var f in fields)
                {
                    // A null field is written as an empty element. Values are written with
                    // ToString, which int.Parse and bool.Parse can read back. IsLoaded is a
                    // property, not a public field, so it is never saved.
                    root.Add(new XElement(f.Name, (f.GetValue(null) ?? "").ToString()));
                }
                xdoc.Save(fileName);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
