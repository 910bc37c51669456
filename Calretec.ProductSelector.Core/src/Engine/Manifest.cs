/*
 * Holds the product name, component name and version read from a package.
 */
namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class Manifest
    {
        public string? ProductName { get; set; }
        public string? ComponentName { get; set; }
        public string? Version { get; set; }
    }
}
