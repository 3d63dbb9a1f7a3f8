/*
 * Holds a package's name, version code and version name, which can only be set inside the class
 * and are exposed through read-only properties plus paired Get and Read methods that return the
 * same values.
 */
using System;

namespace BravoMex.AndroidGoodies {    
    public sealed class PackageInfo {
        public string PackageName { get; private set; }
        public int VersionCode { get; private set; }
        public string VersionName { get; private set; }

        public string GetVersionName()
        {
            return VersionName;
        }

        public int GetVersionCode()
        {
            return VersionCode;
        }

        public string GetPackageName()
        {
            return PackageName;
        }

        public string ReadPackageName()
        {
            return PackageName;
        }

        public string ReadVersionName()
        {
            return VersionName;
        }

        public int ReadVersionCode()
        {
            return VersionCode;
        }

        /// <summary>
        /// Formats all three fields on one line, for example "PackageName: x, VersionCode: 3,
        /// VersionName: 1.2"; a null name prints as empty.
        /// </summary>
        public override string ToString()
        {
            return String.Format("PackageName: {0}, VersionCode: {1}, VersionName: {2}", PackageName, VersionCode, VersionName);
        }
    }
}
