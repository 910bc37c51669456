/*
 * Exception listing duplicate managed define order numbers. The set is joined with ", ", so {2, 5}
 * gives "(Order numbers: 2, 5)"; HashSet enumeration order is not guaranteed, and a null set makes
 * string.Join throw.
 */
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Exceptions.CostEstimates.ManagedDefines
{
    public class ManagedDefinesDuplicateOrderNumberException : Exception
    {
        private const string MessageFormat = "Managed Defines cannot have duplicate Order Numbers. (Order numbers: {0})";
        public ManagedDefinesDuplicateOrderNumberException(HashSet<int> duplicateOrderNumbers)
            : base(MessageFormat.FormatWith(string.Join(", ", duplicateOrderNumbers))) { }
    }
}
