/*
 * Holds one compile-time version string constant, which is copied into each caller that uses it.
 */
namespace Calretec.ProductSelector.UI
{
    public static class Constants
    {
        public const string DebugAdvertisedProductSelectorVersion = "1.252.0.0";
    }
}
