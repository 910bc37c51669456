/*
 * Exception naming the column whose clipboard data was rejected, with an optional extra sentence
 * appended to the message.
 */
using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Exceptions
{
    public sealed class InvalidClipboardDataException : Exception
    {
        private const string MessageFormat = "Clipboard data is not valid for the selected column '{0}'";

        public InvalidClipboardDataException(string column, string additionalMessage = null)
            : base(GetMessage(column, additionalMessage))
        {
        }

        /// <summary>
        /// With column "Cost" and extra "Not a number", returns the formatted text, then ". ", then
        /// the extra.
        /// </summary>
        private static string GetMessage(string column, string additionalMessage)
        {
            var message = MessageFormat.FormatWith(column);

            // Null or empty extra text leaves the base message alone, with no trailing separator.
            if (string.IsNullOrEmpty(additionalMessage))
            {
                return message;
            }

            return $"{message}. {additionalMessage}";
        }
    }
}
