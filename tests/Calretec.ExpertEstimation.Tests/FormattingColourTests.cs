/*
 * Checks that FormattingColour.Green and PaleOrange are different values.
 */
using Calretec.ExpertEstimation.Enums;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    public class FormattingColourTests
    {
        [Fact]
        public void GreenAndPaleOrangeAreDifferentColours()
        {
            Assert.NotEqual(FormattingColour.Green, FormattingColour.PaleOrange);
        }
    }
}
