/*
 * Holds one process-wide path string, read and written through static methods, which stays null
 * until setPath runs.
 */
namespace Video_Player
{
    static class FileAssociationPath
    {
        static string Path;

        public static void setPath(string path)
        {
            Path = path;
        }

        public static string getPath()
        {
            return Path;
        }
    }
}
