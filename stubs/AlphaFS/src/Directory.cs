// Stand-in for AlphaFS (Alphaleonis.Win32.Filesystem), whose served build calls kernel32 and stops under
// Mono on Linux. Only the members the helpers call, over System.IO; Windows separators in the given path
// are read as '/', and the names found are returned under the path as it was given, joined with '\'.
using System.IO;
using System.Linq;

namespace Alphaleonis.Win32.Filesystem
{
    public static class Directory
    {
        public static string[] GetFiles(string path, string searchPattern)
        {
            return System.IO.Directory.GetFiles(path.Replace('\\', '/'), searchPattern).Select(f => Join(path, f)).ToArray();
        }

        public static string[] GetDirectories(string path)
        {
            return System.IO.Directory.GetDirectories(path.Replace('\\', '/')).Select(d => Join(path, d)).ToArray();
        }

        private static string Join(string path, string found)
        {
            return path.TrimEnd('\\', '/') + "\\" + Path.GetFileName(found);
        }
    }
}
