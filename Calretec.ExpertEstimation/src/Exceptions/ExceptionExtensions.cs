using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Text;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Provides extension methods for the <see cref="Exception"/> class.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Keyed by calvetro runtime type. A subclass of a listed type has no entry and falls back to
        /// the generic Exception formatter.
        /// </summary>
        private static readonly IDictionary<Type, Action<StringBuilder, Exception, bool>> _formatters =
            new Dictionary<Type, Action<StringBuilder, Exception, bool>>
            {
                {typeof (Exception), Format},
                {typeof (ExpertEstimationException), (sb, ex, st) => FormatExpertEstimationException(sb, (ExpertEstimationException)ex, st)},
                {typeof(ValidationException), (sb, ex, st) => FormatValidationInformation(sb, (ValidationException)ex)},
                {typeof(ParserException), (sb, ex, st) => FormatWithParserExceptionInformation(sb, (ParserException)ex, st)},
                {typeof(FileNotFoundException), (sb, ex, st) => FormatFileNotFoundInformation(sb, (FileNotFoundException)ex, st)}
            };

        /// <summary>
        /// Formats the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="includeStackTrace"><c>true</c> if the stack trace should be included; <c>false</c> otherwise.</param>
        /// <returns>The exception formatted as a string.</returns>
        public static string Format(this Exception exception, bool includeStackTrace = true)
        {
            var sb = new StringBuilder();
            // GetType gives the concrete type, so only an calvetro match selects a specialized
            // formatter.
            if (_formatters.TryGetValue(exception.GetType(), out var format))
            {
                    format(sb, exception, includeStackTrace);
            }
            else
            {
                _formatters[typeof(Exception)](sb, exception, includeStackTrace);
            }

            return sb.ToString();
        }

        private static void FormatExpertEstimationException(StringBuilder sb, ExpertEstimationException exception, bool includeStackTrace)
        {
            Format(sb, exception, includeStackTrace);
        }

        /// <summary>
        /// Formats a validation exception without its stack trace and appends the affected members and the validation error message.
        /// </summary>
        private static void FormatValidationInformation(StringBuilder sb, ValidationException exception)
        {
            // Validation failures are always written without a stack trace, whatever the caller
            // asks for.
            Format(sb, exception, false);
            sb.AppendFormat("Validation Error on {0}: {1}", string.Join(",", exception.ValidationResult.MemberNames), exception.ValidationResult.ErrorMessage);
        }

        private static void FormatWithParserExceptionInformation(StringBuilder sb, ParserException pex, bool includeStackTrace)
        {
            // A Sprache parse error means the formula text is invalid. Anything else is reported
            // as a runtime failure using the innermost exception's message. The inner chain is not
            // written out separately here.
            string formatted = pex.InnerException is Sprache.ParseException ? 
                "The entered formula could not be parsed: " + pex.InnerException.Message :
                "There was an error during formula execution: " + pex.GetBaseException().Message;

            sb.Append(formatted);
            if (includeStackTrace)
            {
                sb.AppendFormat("{0}{1}", Environment.NewLine, pex.StackTrace);
            }
        }

        private static void FormatFileNotFoundInformation(StringBuilder sb, FileNotFoundException exception, bool includeStackTrace)
        {
            Format(sb, exception, includeStackTrace);
            sb.AppendFormat("Fusion Log: " + exception.FusionLog);
        }

        /// <summary>
        /// Exceptions that are not ExpertEstimationException get their type name, message and
        /// optional stack trace. ExpertEstimationException writes only its message, as user-facing
        /// text.
        /// </summary>
        private static void Format(StringBuilder sb, Exception exception, bool includeStackTrace)
        {
            if (!(exception is ExpertEstimationException eEx))
            {
                sb.Append(exception.GetType().Name);
                sb.Append(": ");
                sb.AppendLine(exception.Message);
                if (includeStackTrace)
                {
                    sb.AppendLine(exception.StackTrace);
                }
            }
            else
            {
                sb.Append(eEx.Message);
            }

            // Recurses through the whole inner chain. Each inner exception starts after a line
            // break and uses the generic formatting, not the specialized formatters.
            if (exception.InnerException != null)
            {
                sb.AppendLine();
                Format(sb, exception.InnerException, includeStackTrace);
            }
        }

        /// <summary>
        /// Find the innermost exceptions.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>The string.</returns>
        public static string InnermostExceptionMessage(this Exception exception)
        {
            // Walks the InnerException chain to its end and returns that exception's message.
            if (exception.InnerException != null)
            {
                return exception.InnerException.InnermostExceptionMessage();
            }

            return exception.Message;
        }
    }
}
