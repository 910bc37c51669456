/*
 * Holds a four-part version both as its original string and as parsed integer parts, and converts
 * to System.Version through that string.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public sealed class VersionNumber
    {
        public VersionNumber()
        {
        }

        public VersionNumber(string version)
        {
            Version = version;
            var versions = Version.Split('.');

            if (versions.Length != 4)
                throw new ArgumentException("Cannot convert string " + version + " to a valid version number.");

            // Every part is checked with int.TryParse before any is read, so the int.Parse calls
            // below cannot fail.
            if (versions.Any(s =>
            {
                int test;
                return int.TryParse(s, out test) == false;
            }))
                throw new ArgumentException("Cannot convert string " + version + " to a valid version number.");

            Major = int.Parse(versions[0]);
            Minor = int.Parse(versions[1]);
            Patch = int.Parse(versions[2]);
            Build = int.Parse(versions[3]);
        }

        [DataMember] public int Major { get; set; }
        [DataMember] public int Minor { get; set; }
        [DataMember] public int Patch { get; set; }
        [DataMember] public int Build { get; set; }
        [DataMember] public string Version { get; set; }

        public override string ToString()
        {
            return Version;
        }

        /// <summary>
        /// A null instance or a blank string gives null; otherwise the stored string, not the
        /// integer parts, is passed to System.Version.
        /// </summary>
        public static implicit operator Version(VersionNumber ver)
        {
            if (ver == null)
                return null;
            if (string.IsNullOrWhiteSpace(ver.Version) == false)
                return new Version(ver.Version);
            return null;
        }
    }
}
