/*
 * Serializable reply listing products, with flags explaining why versions were capped or nothing
 * was offered.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ProductDescriptionResponse
    {
        /// <summary>
        /// A newly constructed reply has an empty product list rather than null.
        /// </summary>
        public ProductDescriptionResponse()
        {
            ProductDescriptions = new List<ProductDescription>();
        }

        [DataMember] public IEnumerable<ProductDescription> ProductDescriptions { get; set; }
        /// <summary>
        /// These three independent flags each name a separate reason the offered version was
        /// limited.
        /// </summary>
        [DataMember] public bool MaxVersionLimitedByLicencePoolConfiguration { get; set; }
        [DataMember] public bool MaxVersionLimitedByMaintenenceStatus { get; set; }
        [DataMember] public bool MaxVersionLimitedByProductSelector { get; set; }
        [DataMember] public bool InvalidLicenceKey { get; set; }
        [DataMember] public bool NoInstallableProducts { get; set; }
        /// <summary>
        /// Held as a string, not a VersionNumber.
        /// </summary>
        [DataMember] public string LatestAvailableProductVersion { get; set; }
        [DataMember] public bool ProductSelectorUpgradeAvailable { get; set; }
    }
}
