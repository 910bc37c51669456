/*
 * Declares kernel32's GetConsoleProcessList, which returns how many processes share the current
 * console and fills the array when it is large enough.
 */
using System.Runtime.InteropServices;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public static class NativeMethods
    {
        [DllImport(@"kernel32.dll", SetLastError = true)]
        public static extern uint GetConsoleProcessList([In, Out] uint[]? processList, uint processCount);
    }
}
