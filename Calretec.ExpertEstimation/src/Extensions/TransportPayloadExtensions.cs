using System.Text;

namespace Calretec.ExpertEstimation.Extensions
{
    /// <summary>
    /// A project password travels to the server as a transport payload: its UTF-8 bytes,
    /// encrypted with <see cref="CryptographyExtensions.Encrypt"/>. The server reads it back with
    /// FromTransportPayload.
    /// </summary>
    public static class TransportPayloadExtensions
    {
        /// <summary>
        /// A null password gives an empty payload.
        /// </summary>
        public static byte[] ToTransportPayload(this string password)
        {
            return password == null ? new byte[0] : Encoding.UTF8.GetBytes(password).Encrypt();
        }

        public static string FromTransportPayload(this byte[] payload)
        {
            return Encoding.UTF8.GetString(payload.Decrypt());
        }

        /// <summary>
        /// A null or empty payload gives null instead of an empty password.
        /// </summary>
        public static string FromTransportPayloadOrDefault(this byte[] payload)
        {
            return payload == null || payload.Length == 0 ? null : payload.FromTransportPayload();
        }
    }
}
