/*
 * A data contract of six per-component hash strings describing a machine and its user, plus shared
 * constants: a hash length, IV and key lengths, a signature length and the text markers that frame
 * a licence key.
 */
using System.Runtime.Serialization;
namespace Calretec.InterApp.Licensing
{
    [DataContract]
    public class ComputerSystemHash
    {
        /// <summary>
        /// No property here checks this value; the hash strings accept any length.
        /// </summary>
        public const int HashLength = 28;

        [DataMember]
        public string BaseboardHash { get; set; }

        [DataMember]
        public string ProcessorHash { get; set; }

        [DataMember]
        public string DiskDriveHash { get; set; }

        [DataMember]
        public string UserNameHash { get; set; }

        [DataMember]
        public string MachineNameHash { get; set; }

        [DataMember]
        public string WindowsProductIdHash { get; set; }
    }

    public class Constants
    {
        public const int IVLength = 16;
        public const int KeyLength = 32;
        public const int AesSignatureLength = 128;

        public const string BeginLicenceKey = "--- BEGIN LICENSE KEY ---";
        public const string EndLicenceKey = "--- END LICENSE KEY ---";
    }
}
