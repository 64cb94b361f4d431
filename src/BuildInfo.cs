using System.Reflection;

namespace Carbon.Core.Diagnostics
{
    /// <summary>
    /// Details of the running build, attached to crash reports.
    /// </summary>
    public static class BuildInfo
    {
        public static string BuildName
        {
            get
            {
                AssemblyName assembly = typeof(BuildInfo).Assembly.GetName();
                return assembly.Name + " " + assembly.Version;
            }
        }

#if DEBUG
        public static string Configuration => "Debug";
#else
        public static string Configuration => "Release";
#endif
    }
}
