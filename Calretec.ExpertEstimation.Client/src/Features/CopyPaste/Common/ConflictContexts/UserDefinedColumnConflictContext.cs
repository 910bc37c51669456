using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.UserDefinedColumns;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts
{
    /// <summary>
    /// The pasted user-defined columns of one scope (resource or schedule) as the server compared
    /// them with the project's, and the decision for each that has no equivalent in the project.
    /// </summary>
    public class UserDefinedColumnConflictContext
    {
        public UserDefinedColumnConflictContext(UserDefinedColumnResolutionDecision defaultDecision)
        {
            DefaultDecision = defaultDecision;
            ConflictedColumns = new Dictionary<UserDefinedColumnConflictDto, UserDefinedColumnResolutionDecision?>();
            EquivalentColumns = new List<UserDefinedColumnConflictDto>();
        }

        public UserDefinedColumnResolutionDecision DefaultDecision { get; set; }

        /// <summary>
        /// Columns new to the project or differing from the project's column of that name; null
        /// until the user chooses.
        /// </summary>
        public Dictionary<UserDefinedColumnConflictDto, UserDefinedColumnResolutionDecision?> ConflictedColumns { get; }

        /// <summary>
        /// Columns the project already has as they are: their values go to the existing column.
        /// </summary>
        public List<UserDefinedColumnConflictDto> EquivalentColumns { get; }

        public bool HasConflicts => ConflictedColumns.Any();

        public UserDefinedColumnResolutionDecision GetDecision(UserDefinedColumnConflictDto column)
        {
            return ConflictedColumns.TryGetValue(column, out var decision) && decision.HasValue ? decision.Value : DefaultDecision;
        }
    }
}
