/*
 * Holds the currency codes to test within a project and collects failure strings, with Passed
 * derived from whether any were recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Checks.Currencies
{
    public class AreBeingReferencedCheck : ProjectRelatedCheck
    {
        #region Constructors

        public AreBeingReferencedCheck(Guid projectId, string[] currencyCodes) : base(projectId)
        {
            Guard.AgainstDefaultValue(() => projectId);

            if (currencyCodes == null)
            {
                throw new ArgumentNullException(nameof(currencyCodes));
            }

            CurrencyCodes = currencyCodes;
            // The capacity matches the code count, one slot per code; e.g. three codes give
            // capacity 3, though more entries can still be added.
            Failures = new List<string>(currencyCodes.Length);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Computed on every read, so it is true until the first failure is added; with an empty
        /// code array it stays true.
        /// </summary>
        public bool Passed => !Failures.Any();

        public string[] CurrencyCodes { get; private set; }

        public IList<string> Failures { get; private set; }
        #endregion Properties
    }
}
