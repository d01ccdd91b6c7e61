// Stand-in for PetriUpdater, the updater of PetriDotNet, and for its download server. The newest
// version is read from the file PetriUpdater.latest in the working folder (one version number,
// e.g. "1.2.0.0"); no file means no update. Nothing is downloaded.
using System;
using System.IO;
using System.Reflection;

namespace PetriUpdater
{
    public static class PetriUpdate
    {
        public const string LatestFile = "PetriUpdater.latest";

        /// <summary>
        /// True when PetriUpdater.latest names a version newer than the running PetriDotNet (or,
        /// when PetriDotNet is not the running program, the PetriDotNet.exe beside this file).
        /// With verbose the finding is also written to the console.
        /// </summary>
        public static bool AvailableUpdate(bool verbose)
        {
            Version installed = Full(InstalledVersion());
            Version latest = File.Exists(LatestFile) ? Full(new Version(File.ReadAllText(LatestFile).Trim())) : null;
            bool newer = latest != null && latest > installed;
            if (verbose)
            {
                Console.WriteLine("Installed: PetriDotNet {0}; newest: {1}", installed, latest == null ? "unknown (no " + LatestFile + ")" : latest.ToString());
                if (newer)
                    Console.WriteLine("Would download PetriDotNet {0}.", latest);
                else
                    Console.WriteLine("Nothing to download.");
            }
            return newer;
        }

        private static Version InstalledVersion()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null && entry.GetName().Name == "PetriDotNet")
                return entry.GetName().Version;
            string dir = Path.GetDirectoryName(typeof(PetriUpdate).Assembly.Location);
            return AssemblyName.GetAssemblyName(Path.Combine(dir, "PetriDotNet.exe")).Version;
        }

        // "1.2" counts as "1.2.0.0", so equal versions written shorter are not newer.
        private static Version Full(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        public static int Main()
        {
            AvailableUpdate(true);
            return 0;
        }
    }
}
