/*
 * Orders version numbers field by field, Major then Minor, Patch and Build, both as an IComparer
 * for sorting and as a strict greater-than test.
 */
using System.Collections.Generic;

namespace Calretec.ProductSelector.Contracts
{
    public class VersionNumberComparer : IComparer<VersionNumber>
    {
        public int Compare(VersionNumber x, VersionNumber y)
        {
            if (x.Major > y.Major)
                return 1;

            if (x.Major == y.Major && x.Minor > y.Minor)
                return 1;

            if (x.Major == y.Major && x.Minor == y.Minor && x.Patch > y.Patch)
                return 1;

            if (x.Major == y.Major && x.Minor == y.Minor && x.Patch == y.Patch && x.Build > y.Build)
                return 1;

            if (x.Major == y.Major && x.Minor == y.Minor && x.Patch == y.Patch && x.Build == y.Build)
                return 0;

            return -1;
        }
        
        /// <summary>
        /// True only when test is strictly later than current; equal versions or a null on either
        /// side give false.
        /// </summary>
        public bool GreaterThan(VersionNumber test, VersionNumber current)
        {
            if (test == null || current == null)
                return false;

            if (test.Major > current.Major)
                return true;

            if (test.Major == current.Major && test.Minor > current.Minor)
                return true;

            if (test.Major == current.Major && test.Minor == current.Minor && test.Patch > current.Patch)
                return true;

            if (test.Major == current.Major && test.Minor == current.Minor && test.Patch == current.Patch && test.Build > current.Build)
                return true;

            return false;
        }
    }
}
