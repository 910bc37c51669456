using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.ConflictContexts;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared.Requests;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common
{
    /// <summary>
    /// Asks the server how the pasted user-defined columns compare with the project's and files
    /// the answer in a conflict context.
    /// </summary>
    public abstract class UserDefinedColumnConflictExtractionStrategyBase : IHaveAProcessOrder, IAmApplicableToSameProjectPastes
    {
        /// <summary>
        /// Which of the project's column sets the pasted columns are compared with.
        /// </summary>
        public enum Scope
        {
            Resource,
            Schedule
        }

        private readonly IUserDefinedColumnQueryService _userDefinedColumnQueryService;

        protected UserDefinedColumnConflictExtractionStrategyBase(IUserDefinedColumnQueryService userDefinedColumnQueryService)
        {
            _userDefinedColumnQueryService = userDefinedColumnQueryService;
        }

        public abstract int ProcessOrder { get; }

        /// <summary>
        /// Within one project the pasted columns are the project's own.
        /// </summary>
        public bool ApplicableToSameProjectPastes => false;

        protected void ProcessConflicts(IEnumerable<UserDefinedColumnClipboardModel> columns, UserDefinedColumnConflictContext context, Scope scope)
        {
            var pasted = columns?.ToList();
            if (pasted == null || pasted.Count == 0)
            {
                return;
            }

            var request = new GetConflictsRequest<UserDefinedColumnClipboardModel> { ItemsToPaste = pasted };
            var response = scope == Scope.Resource
                ? _userDefinedColumnQueryService.GetResourceConflicts(request)
                : _userDefinedColumnQueryService.GetScheduleConflicts(request);

            foreach (var column in response.Conflicts)
            {
                if (column.Conflicted)
                {
                    context.ConflictedColumns[column] = null;
                }
                else
                {
                    context.EquivalentColumns.Add(column);
                }
            }
        }
    }
}
