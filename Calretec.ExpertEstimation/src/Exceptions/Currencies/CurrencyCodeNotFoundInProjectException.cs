/*
 * Exception for a currency code that is absent from the current project. The caller's code string
 * fills {0} of the fixed message.
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.Currencies
{
    public class CurrencyCodeNotFoundInProjectException : Exception
    {
        private const string MessageTemplate = "Currency Code {0} was not found in the current Project.";

        public CurrencyCodeNotFoundInProjectException(string currencyCode) : base(MessageTemplate.FormatWith(currencyCode)) { }
    }
}
