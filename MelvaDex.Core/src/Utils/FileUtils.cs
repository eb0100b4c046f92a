using System.IO;
using Xamarin.Essentials;

namespace MelvaDex.Core.Utils
{
    /// <summary>
    /// Files named by an id are kept in the app's data folder.
    /// </summary>
    public static class FileUtils
    {
        public static string GetNativePath(string id)
        {
            return Path.Combine(FileSystem.AppDataDirectory, id);
        }

        /// <summary>
        /// A missing file is not an error.
        /// </summary>
        public static void DeleteFile(string id)
        {
            File.Delete(GetNativePath(id));
        }
    }
}
