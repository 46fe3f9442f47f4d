/*
 * Resolves relative paths into absolute directory and file paths, builds dated or signed-message
 * output folders, and reads, writes and moves files, reporting failures through an out error
 * string. Writes and moves go through GetUniqueFileName, which calls GetDirectory to create the
 * target folder and then picks a free name, so an existing file is not overwritten. Directory
 * paths end in a backslash because file names are later appended by plain string concatenation.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;

namespace VELRALIX.Client.Helpers
{
    public static class FileHelper
    {
        public static string GetFullDirectoryPath(string inputPath)
        {
            // A path counts as absolute when it holds a drive separator such as C:\ or starts with
            // a UNC \\ prefix; anything else is taken relative to the current working directory,
            // so "out" with working directory C:\app becomes C:\app\out\. A null input throws
            // here.
            if (!inputPath.Contains(":\\") && !inputPath.StartsWith("\\\\"))
            {
                inputPath = Path.Combine(Directory.GetCurrentDirectory(), inputPath);
            }
            // The trailing backslash is needed because GetDirectory and GetUniqueFileName append
            // names to this result directly, without adding a separator.
            if (!inputPath.EndsWith("\\"))
            {
                inputPath += "\\";
            }

            return Path.GetFullPath(inputPath);
        }

        public static string GetFullFilePath(string inputPath)
        {
            // Unlike GetFullDirectoryPath, relative names resolve against the folder of the
            // executing assembly rather than the working directory, and a leading / also counts as
            // absolute; "cfg.xml" becomes <assembly folder>\cfg.xml.
            if (!inputPath.Contains(":\\") && !inputPath.StartsWith("\\\\") && !inputPath.StartsWith("/"))
            {
                string executionPath = Assembly.GetExecutingAssembly().Location;
                executionPath = Path.GetDirectoryName(executionPath) + Path.DirectorySeparatorChar;
                inputPath = executionPath + inputPath;
            }

            return Path.GetFullPath(inputPath);
        }

        public static string GetFileName(string s)
        {
            return Path.GetFileName(s);
        }

        public static string GetDirectoryName(string s)
        {
            // Returns only the name of the file's immediate parent folder, not its path:
            // C:\out\abc@x\f.txt gives abc@x.
            FileInfo fi = new FileInfo(s);
            return fi.Directory.Name;
        }

        public static string GetDirectory(string dirName, bool isRollDate, bool isSigned)
        {
            // The result is the base folder, then an optional folder named after today's date in
            // yyyy_MM_dd form, then an optional SignedMessages folder, each ending in a backslash;
            // the folder is created when missing, so this call has a side effect.
            string dirPath = string.Format("{0}{1}{2}", FileHelper.GetFullDirectoryPath(dirName), isRollDate ? DateTime.Now.ToString("yyyy_MM_dd") + "\\" : "", isSigned ? "SignedMessages\\" : "");
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            return dirPath;
        }

        public static void MoveFile(string fileName, string dirName, bool isRollDate, string outputFileName, out string error)
        {
            // The error is only ever set to empty here; a failing File.Move throws to the caller,
            // which is where SendFiles catches it.
            error = string.Empty;
            string outputPath = GetUniqueFileName(dirName, outputFileName, isRollDate, false);

            File.Move(fileName, outputPath);
        }

        public static byte[] ReadDataFromFile(string fileName, out string error)
        {
            byte[] result = null;
            error = string.Empty;
            try
            {
                result = File.ReadAllBytes(fileName);
            }
            catch (Exception ex)
            {
                // On failure the result stays null and the message loses its line breaks so it
                // fits one log line; an empty file instead yields a zero-length array with an
                // empty error, a case callers test separately.
                error = ex.Message.Replace("\r\n", "");
            }

            return result;
        }
        public static byte[] ReadDataFromFile(string fileName, string srcEncodingName, string destEncodingName, out string error)
        {
            byte[] result = null;
            error = string.Empty;
            try
            {
                // The file is decoded as text with the source encoding and re-encoded with it,
                // then the bytes are converted to the destination encoding; an unknown encoding
                // name throws and is reported through the error like a read failure.
                result = Encoding.GetEncoding(srcEncodingName).GetBytes(File.ReadAllText(fileName, Encoding.GetEncoding(srcEncodingName)));

                result = Encoding.Convert(Encoding.GetEncoding(srcEncodingName), Encoding.GetEncoding(destEncodingName), result);
            }
            catch (Exception ex)
            {
                error = ex.Message.Replace("\r\n", "");
            }

            return result;
        }

        public static string WriteInputFile(string dirName, string fileName, byte[] fileData, bool isRollDate, bool isSigned, out string error)
        {
            error = string.Empty;

            // The name is made unique before writing; the returned path is the one actually
            // written, or empty with the error set.
            string uniqueFileName = GetUniqueFileName(dirName, fileName, isRollDate, isSigned);

            try
            {
                File.WriteAllBytes(Path.GetFullPath(uniqueFileName), fileData);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return string.Empty;
            }

            return uniqueFileName;
        }
        public static string WriteInputFile(string dirName, string fileName, byte[] fileData, string encodingName, bool isRollDate, bool isSigned, out string error)
        {
            error = string.Empty;

            var binFileData = fileData;
            string csFileData;
            try
            {
                // The input bytes are treated as UTF-8, converted to the named encoding and
                // decoded into a string, which WriteAllText then encodes again with that same
                // encoding.
                binFileData = Encoding.Convert(Encoding.UTF8, Encoding.GetEncoding(encodingName), binFileData);
                csFileData = Encoding.GetEncoding(encodingName).GetString(binFileData);
            }
            catch (Exception ex)
            {
                error = ex.Message.Replace("\r\n", "");
                return string.Empty;
            }

            string uniqueFileName = GetUniqueFileName(dirName, fileName, isRollDate, isSigned);

            try
            {
                File.WriteAllText(Path.GetFullPath(uniqueFileName), csFileData, Encoding.GetEncoding(encodingName));
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return string.Empty;
            }

            return uniqueFileName;
        }

        private static string GetUniqueFileName(string dirName, string fileName, bool isRollDate, bool isSigned)
        {
            // Signed copies get a .p7s suffix and, through GetDirectory, land in the
            // SignedMessages subfolder.
            fileName += isSigned ? ".p7s" : "";
            string outputFileName = fileName;
            string outputDir = GetDirectory(dirName, isRollDate, isSigned);
            string outputPath = outputDir + outputFileName;

            if (File.Exists(outputPath))
            {
                // Collisions are resolved by prefixing a counter: if a.txt and 0_a.txt both exist,
                // the loop tries 0_a.txt, then 1_a.txt, which is returned.
                int i = 0;
                while (File.Exists(outputDir + outputFileName))
                {
                    outputFileName = i.ToString() + "_" + fileName;
                    i++;
                }

                outputPath = outputDir + outputFileName;
            }

            return outputPath;
        }
    }
}
