using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.InterApp.Licensing;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// The licence this client runs under (kept encrypted in the user preference store) and the
    /// licence agreement versions the user accepted.
    /// </summary>
    public class LicenceInformationModel : IUserPreferenceStoreType
    {
        public string LicenceKey { get; set; }

        public ProductEditionType ProductEditionType { get; set; }

        public DateTimeOffset DateUpdated { get; set; }

        public List<string> AgreedLicenceVersions { get; set; } = new List<string>();

        /// <summary>
        /// A model is valid only with a key that passes the licence key check.
        /// </summary>
        public bool IsValid() => !string.IsNullOrWhiteSpace(LicenceKey) && LicenceKeyValidator.Validate(LicenceKey.Trim());
    }
}
