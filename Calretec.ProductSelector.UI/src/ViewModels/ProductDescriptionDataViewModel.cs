/*
 * Holds the product view models together with the licence and version flags of a product
 * description response, or, through FromError, only an error. The public constructor copies each
 * response flag one to one. FromError leaves every other member at its default.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class ProductDescriptionDataViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Parameterless so FromError can use an object initializer; it stays private so outside
        /// code cannot create an instance with neither data nor an error.
        /// </summary>
        private ProductDescriptionDataViewModel()
        {

        }

        public ProductDescriptionDataViewModel(ProductDescriptionResponse productDescriptionResponse,
            IReadOnlyCollection<ProductDescriptionViewModel> viewModels)
        {
            ProductDescriptions = viewModels;
            MaximumVersionLimitedByLicenceConfiguration = productDescriptionResponse.MaxVersionLimitedByLicencePoolConfiguration;
            MaximumVersionLimitedByMaintenanceStatus = productDescriptionResponse.MaxVersionLimitedByMaintenenceStatus;
            MaximumVersionLimitedByProductSelector = productDescriptionResponse.MaxVersionLimitedByProductSelector;
            InvalidLicenceKey = productDescriptionResponse.InvalidLicenceKey;
            NoInstallableProducts = productDescriptionResponse.NoInstallableProducts;
            NewestVersionAvailableForLicenceKey = productDescriptionResponse.LatestAvailableProductVersion;
            ProductSelectorUpgradeAvailable = productDescriptionResponse.ProductSelectorUpgradeAvailable;
        }

        public IReadOnlyCollection<ProductDescriptionViewModel> ProductDescriptions { get; set; }
        
        public bool MaximumVersionLimitedByLicenceConfiguration { get; set; }

        public bool MaximumVersionLimitedByMaintenanceStatus { get; set; }
        
        public bool InvalidLicenceKey { get; set;}
        
        public bool NoInstallableProducts { get; set; }
        
        public bool MaximumVersionLimitedByProductSelector { get; set; }

        public bool ProductSelectorUpgradeAvailable { get; set; }

        public string NewestVersionAvailableForLicenceKey { get; set; }

        /// <summary>
        /// True only for instances made by FromError, since the setter is private and the public
        /// constructor never sets it.
        /// </summary>
        public bool Error { get; private set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// The result has a null ProductDescriptions and false for every flag, so callers must
        /// check Error or handle the null collection; ProductLauncherViewModel handles the null
        /// with a null-conditional lookup.
        /// </summary>
        public static ProductDescriptionDataViewModel FromError(string errorMessage)
        {
            return new ProductDescriptionDataViewModel
            {
                Error = true,
                ErrorMessage = errorMessage
            };
        }
    }
}
