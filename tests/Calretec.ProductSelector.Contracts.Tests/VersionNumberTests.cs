/*
 * Checks VersionNumber parsing and VersionNumberComparer ordering. A version must be four numeric
 * parts, parts are compared as numbers from left to right, and GreaterThan is strict and false
 * when the left side is null.
 */
using System;
using System.Linq;
using Calretec.ProductSelector.Contracts;
using Xunit;

namespace Calretec.ProductSelector.Contracts.Tests
{
    public class VersionNumberTests
    {
        [Fact]
        public void ParsesFourPartsAndOrdersByEachPartInTurn()
        {
            var versions = new[] { "2.0.0.0", "1.10.0.0", "1.2.3.4", "1.2.3.10" }.Select(v => new VersionNumber(v)).ToList();
            versions.Sort(new VersionNumberComparer());

            Assert.Equal(new[] { "1.2.3.4", "1.2.3.10", "1.10.0.0", "2.0.0.0" }, versions.Select(v => v.ToString()));
            // The explicit conversion to System.Version keeps all four parts.
            Assert.Equal(new Version(1, 2, 3, 10), (Version)versions[1]);
        }

        [Theory]
        [InlineData("1.2.3")]
        [InlineData("1.2.x.4")]
        public void RefusesAVersionThatIsNotFourNumbers(string version)
        {
            // Both three parts and a non-numeric part throw ArgumentException.
            Assert.Throws<ArgumentException>(() => new VersionNumber(version));
        }

        [Fact]
        public void GreaterThanIsStrictAndFalseForNull()
        {
            var comparer = new VersionNumberComparer();

            Assert.True(comparer.GreaterThan(new VersionNumber("1.0.0.2"), new VersionNumber("1.0.0.1")));
            Assert.False(comparer.GreaterThan(new VersionNumber("1.0.0.1"), new VersionNumber("1.0.0.1")));
            // A null left side is never greater than a version; the reverse order is not checked.
            Assert.False(comparer.GreaterThan(null, new VersionNumber("1.0.0.1")));
        }
    }
}
