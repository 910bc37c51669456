/*
 * Defines two bitness values with fixed numbers: X86 as 0 and X64 as 1.
 */
namespace Calretec.ProductSelector.Contracts
{
    public enum Bitness
    {
        X86 = 0,

        X64 = 1
    }
}
