/*
 * Data contracts for asking which product editions a licence key covers and for carrying the
 * answer back. A ProductEditionRequest or ProductEditionProxyRequest holds a licence key and a
 * product name. A ProductEditionResponse returns an array of ProductEditionDto entries, each
 * pairing a numeric id and description text with a ProductEditionType value.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Calretec.InterApp.Licensing
{
    /// <summary>
    /// Legacy, value 0, is the only member without a Description attribute, and it is also the
    /// enum's default value.
    /// </summary>
    public enum ProductEditionType
    {
        Legacy = 0,

        [Description("Read Only")]
        ReadOnly = 1,

        [Description("Management")]
        Management = 2,

        [Description("Express")]
        Express = 3,

        [Description("Genesis")]
        Genesis = 4,

        [Description("Evolution")]
        Evolution = 5,

        [Description("InDevelopment")]
        InDevelopment = 6,

        [Description("Excelerate")]
        Excelerate = 7
    }

    [DataContract]
    public class ProductEditionDto
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public ProductEditionType ProductEditionType { get; set; }
    }

    [DataContract]
    public class ProductEditionResponse
    {
        public ProductEditionResponse()
        {
            // Starts with an empty array rather than null, so a response built with this
            // constructor has zero editions to iterate instead of a null reference.
            ProductEditions = new ProductEditionDto[0];
        }

        [DataMember]
        public ProductEditionDto[] ProductEditions { get; set; }
    }

    [DataContract]
    public class ProductEditionRequest : IRequestWithLicenceKey
    {
        public ProductEditionRequest()
        {
        }

        public ProductEditionRequest(string licenceKey, string productName)
        {
            LicenceKey = licenceKey;
            ProductName = productName;
        }

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string ProductName { get; set; }
    }

    [DataContract]
    public class ProductEditionProxyRequest : IRequestWithLicenceKey
    {
        public ProductEditionProxyRequest()
        {
        }

        public ProductEditionProxyRequest(string licenceKey, string productName)
        {
            LicenceKey = licenceKey;
            ProductName = productName;
        }

        [DataMember]
        public string LicenceKey { get; set; }

        [DataMember]
        public string ProductName { get; set; }
    }
}
