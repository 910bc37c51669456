/*
 * Wraps a bare base64 key body in PEM BEGIN and END lines for the given label.
 */
using System;
using System.Text;

namespace Calretec.ExpertEstimation.Server.Authentication
{
    public static class PemUtils
    {
        public static string ConvertBase64ToPem(string base64Key, string keyType)
        {
            var pemBuilder = new StringBuilder();
            pemBuilder.AppendLine($"-----BEGIN {keyType}-----");

            const int lineLength = 64;
            // A 100-character body gives lines of 64 and 36 characters; an empty body leaves only
            // the two marker lines.
            for (int i = 0; i < base64Key.Length; i += lineLength)
            {
                pemBuilder.AppendLine(base64Key.Substring(i, Math.Min(lineLength, base64Key.Length - i)));
            }

            pemBuilder.AppendLine($"-----END {keyType}-----");
            return pemBuilder.ToString();
        }
    }
}
