/*
 * Checks that IsValidServerUriAttribute accepts host:port and rejects the same text with a path
 * after it.
 */
using Calretec.ExpertEstimation.Shell.Contracts.Attributes;
using Xunit;

namespace Calretec.ExpertEstimation.Shell.Tests
{
    public class IsValidServerUriAttributeTests
    {
        [Fact]
        public void AHostWithAPortIsAServerUriAndAnAddressWithAPathIsNot()
        {
            var attribute = new IsValidServerUriAttribute();

            Assert.True(attribute.IsValid("localhost:5001"));
            Assert.False(attribute.IsValid("localhost:5001/ExpertEstimation"));
        }
    }
}
