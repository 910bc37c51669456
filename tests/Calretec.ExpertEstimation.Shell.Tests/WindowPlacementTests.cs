using System.Runtime.InteropServices;
using Calretec.ExpertEstimation.Shell.UI.Controls.WindowLayout;
using Xunit;

namespace Calretec.ExpertEstimation.Shell.Tests
{
    public class WindowPlacementTests
    {
        [Fact]
        public void WindowPlacementHasTheSizeOfTheNativeWindowPlacement()
        {
            // WINDOWPLACEMENT: three ints, two POINTs of two ints and a RECT of four ints.
            Assert.Equal(44, Marshal.SizeOf(typeof(WindowPlacement)));
        }
    }
}
