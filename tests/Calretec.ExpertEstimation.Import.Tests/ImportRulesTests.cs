using System.Globalization;
using System.Threading;
using Calretec.ExpertEstimation.Import.Mappers;
using Xunit;

namespace Calretec.ExpertEstimation.Import.Tests
{
    /// <summary>
    /// Rules the legacy project mappers rest on: the stored arrays and formulas are the same
    /// whatever the culture of the machine that imports them.
    /// </summary>
    public class ImportRulesTests
    {
        [Fact]
        public void AStoredDecimalIsReadTheSameUnderACommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new object[] { 1.50m, 7m }, new ArrayParser("A    2N 41.50N 17").Parse());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EachOfTwoResourceCallsInOneFormulaGetsItsOwnQuotedResource()
        {
            Assert.Equal("smres(1..5, \"Labour\") + smres(6..9, \"Plant\")", FormulaTranslator.TranslateAll("smres(1..5, Labour) + smres(6..9, Plant)"));
        }
    }
}
