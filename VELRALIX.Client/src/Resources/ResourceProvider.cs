/*
 * Loads a .resx resource set from the application's startup directory and serves its strings by
 * name. Init must succeed before GetString returns anything but an empty string.
 */
namespace VELRALIX.Client.Resources
{
    using System.Resources;
    using System.Windows.Forms;
    using System.IO;

    public class ResourceProvider
    {
        private static bool IsInited { get; set; }
        private static ResXResourceSet _set;

        public static bool Init(string fileName)
        {
            try
            {
                _set = new ResXResourceSet(Path.Combine(Application.StartupPath, fileName));
                IsInited = true;
                return IsInited;
            }
            catch
            {
                IsInited = false;
                return IsInited;
            }
        }

        public static string GetString(string section)
        {
            if (!IsInited)
                return string.Empty;
            // The lookup ignores case, and a name that is not in the set yields null.
            return _set.GetString(section, true);
        }
    }
}
