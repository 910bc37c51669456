using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.CostEstimates.ManagedDefines
{
    /// <summary>
    /// Exception to be thrown when a list of Managed Defines for a Cost Estimate
    /// has duplicate names.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class ManagedDefinesDuplicateNameException :
        System.Exception
    {
        /// <summary>
        /// {0} receives the duplicate names, each wrapped in single quotes and joined by ", ", e.g.
        /// 'A', 'B'. The order follows the HashSet's enumeration, so the listed order is not
        /// guaranteed.
        /// </summary>
        private const string MessageFormat =
            "Managed Defines cannot have duplicate Names. (Names: {0})";


        /// <summary>
        /// Initialises a new instance of the <see cref="ManagedDefinesDuplicateNameException"/> class.
        /// </summary>
        /// <param name="duplicateNames">Set of duplicate names.</param>
        public ManagedDefinesDuplicateNameException(
            HashSet<string> duplicateNames
        ) : base(
            MessageFormat.FormatWith(
                string.Join(
                    ", ",
                    duplicateNames.Select(
                        name =>
                            $"'{name}'"
                    )
                )
            )
        )
        { }
    }
}
