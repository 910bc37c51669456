/*
 * Checks that Val reads numbers with the decimal separator set in the runtime's shared State, and
 * restores the old separator afterwards so other tests in the collection see it unchanged.
 */
using Sytarix.Runtime;
using Xunit;
using Functions = SytarixRTFuncs.Functions;

namespace Sytarix.Tests
{
    /// <summary>Runtime functions that read and format values.</summary>
    [Collection("Sytarix runtime state")]
    public class FunctionsTests
    {
        [Fact]
        public void ValReadsTheSetDecimalSeparator()
        {
            uint old = State.DecimalSep;
            State.DecimalSep = ',';
            try
            {
                // With ',' set, "1,5" parses to 1.5.
                Assert.Equal(1.5, (double)Functions.Val("1,5"));
            }
            finally
            {
                State.DecimalSep = old;
            }
        }
    }
}
