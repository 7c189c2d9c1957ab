using System;
using System.IO;

namespace LuaEdit
{
    public static class FrameworkManager
    {
        /// <summary>
        /// The application's folder in the user's application data folder, made when missing.
        /// </summary>
        public static string ApplicationDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LuaEdit");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
