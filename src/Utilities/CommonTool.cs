using System.IO;

namespace Raltalin.Utilities
{
    public static class CommonTool
    {
        /// <summary>The folder of the program's executable.</summary>
        public static string GetApplicationExecutePath()
        {
            return Path.GetDirectoryName(typeof(CommonTool).Assembly.Location);
        }
    }
}
