/*
 * Turns the product edition of the current licence into the feature-toggling Editions value by
 * matching enum member names.
 */
using Calretec.ExpertEstimation.FeatureToggling;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class ProductEditionProvider : IProductEditionProvider
    {
        private readonly ILicenceInformationProvider _licenceInformationProvider;

        public ProductEditionProvider(ILicenceInformationProvider licenceInformationProvider)
        {
            _licenceInformationProvider = licenceInformationProvider;
        }

        public Editions GetEdition()
        {
            var edition = _licenceInformationProvider.GetLicenceInformation().ProductEditionType;
            // The TryParse result is ignored, so an edition name with no matching Editions member
            // gives default(Editions), the member with value 0.
            Enum.TryParse<Editions>(edition.ToString(), out var parseResult);
            return parseResult;
        }
    }
}
