namespace Calretec.ProductSelector.UI.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly-typed access to the strings of Resources.resx.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        public static ResourceManager ResourceManager =>
            resourceMan ??= new ResourceManager("Calretec.ProductSelector.UI.Properties.Resources", typeof(Resources).Assembly);

        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        /// <summary>Looks up the string CopyToClipboard.</summary>
        public static string CopyToClipboard => ResourceManager.GetString("CopyToClipboard", resourceCulture);

        /// <summary>Looks up the string OK.</summary>
        public static string OK => ResourceManager.GetString("OK", resourceCulture);

        /// <summary>Looks up the string ProductSelectorUpdateRequired.</summary>
        public static string ProductSelectorUpdateRequired => ResourceManager.GetString("ProductSelectorUpdateRequired", resourceCulture);

        /// <summary>Looks up the string ProductSelectorUpdateRequiredTitle.</summary>
        public static string ProductSelectorUpdateRequiredTitle => ResourceManager.GetString("ProductSelectorUpdateRequiredTitle", resourceCulture);

        /// <summary>Looks up the string ProductSelectorUpdateRequiredDetailed.</summary>
        public static string ProductSelectorUpdateRequiredDetailed => ResourceManager.GetString("ProductSelectorUpdateRequiredDetailed", resourceCulture);

        /// <summary>Looks up the string ElevationRequired.</summary>
        public static string ElevationRequired => ResourceManager.GetString("ElevationRequired", resourceCulture);

        /// <summary>Looks up the string ElevationRequiredTitle.</summary>
        public static string ElevationRequiredTitle => ResourceManager.GetString("ElevationRequiredTitle", resourceCulture);
    }
}
