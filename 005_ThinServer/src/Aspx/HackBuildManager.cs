using System.Reflection;
using System.Web.Compilation;

namespace ThinServer.Aspx
{
    /// <summary>
    /// Reads and overrides BuildManager's "is precompiled app" flag of the current site
    /// (HostingEnvironment.RegisterVirtualPathProvider ignores a provider in a precompiled app).
    /// </summary>
    internal static class HackBuildManager
    {
        /// <summary>
        /// Both the Mono static field and the .NET Framework instance fields are private, so the
        /// lookups need NonPublic together with Static and Instance.
        /// </summary>
        private const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        public static bool IsPrecompiledApp
        {
            get
            {
                object buildManager;
                FieldInfo field = GetField(out buildManager);
                if (buildManager != null)
                {
                    // .NET Framework: compute the flag once before reading it
                    typeof(BuildManager).GetProperty("IsPrecompiledAppInternal", flags).GetValue(buildManager, null);
                }

                // On Mono buildManager stays null, and GetValue takes null as the target for the
                // static is_precompiled field.
                return (bool)field.GetValue(buildManager);
            }
            set
            {
                object buildManager;
                FieldInfo field = GetField(out buildManager);
                if (buildManager != null)
                {
                    // Marking the flag as computed keeps IsPrecompiledAppInternal from computing
                    // it again later and overwriting the value set below.
                    typeof(BuildManager).GetField("_isPrecompiledAppComputed", flags).SetValue(buildManager, true);
                }

                field.SetValue(buildManager, value);
            }
        }

        /// <summary>
        /// The flag: Mono's static is_precompiled, or the .NET Framework BuildManager's _isPrecompiledApp.
        /// </summary>
        private static FieldInfo GetField(out object buildManager)
        {
            FieldInfo field = typeof(BuildManager).GetField("is_precompiled", flags);
            buildManager = null;
            // A null is_precompiled field selects the .NET Framework path; buildManager is
            // non-null only there.
            if (field == null)
            {
                // _theBuildManager is the static instance that holds the two instance fields read
                // and written above.
                buildManager = typeof(BuildManager).GetField("_theBuildManager", flags).GetValue(null);
                field = typeof(BuildManager).GetField("_isPrecompiledApp", flags);
            }

            return field;
        }
    }
}
