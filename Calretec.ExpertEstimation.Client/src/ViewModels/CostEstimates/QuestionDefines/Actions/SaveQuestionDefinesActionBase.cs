/*
 * Gathers the screen's question defines by publishing a request that the owning screen answers,
 * and checks them locally. Only when the local checks pass does it send them through the
 * subclass's SaveQuestionDefines. Local reasons and server reasons end up in one error alert.
 * DoSave returns true only when no reason was found, so callers such as a close routine can tell
 * whether to go on.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuestionDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions
{
    /// <summary>
    /// Saves the question defines of the lock scope's screen through the parent kind's save call;
    /// the save fails (and editing goes on) when a define has no name, two share a name or the
    /// server rejects them.
    /// </summary>
    public abstract class SaveQuestionDefinesActionBase : SaveEditActionBase
    {
        protected SaveQuestionDefinesActionBase(IClientEventBroker clientEventBroker,
            ICostEstimateCommandService costEstimateCommandService, ICostEstimateQueryService costEstimateQueryService,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            CostEstimateCommandService = costEstimateCommandService;
            CostEstimateQueryService = costEstimateQueryService;
        }

        protected ICostEstimateCommandService CostEstimateCommandService { get; }

        protected ICostEstimateQueryService CostEstimateQueryService { get; }

        /// <summary>
        /// Sends the defines to the server for the parent of the lock scope.
        /// </summary>
        protected abstract ISaveResponse SaveQuestionDefines(QuestionDefineListDto data);

        public override bool DoSave()
        {
            var request = new QuestionDefinesClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);
            // A request nobody filled leaves Items null, which is treated as an empty list;
            // ordering by OrderNumber sets the order that both the checks and the saved list
            // follow.
            var items = (request.Items ?? Enumerable.Empty<QuestionDefineViewModel>()).OrderBy(i => i.OrderNumber).ToArray();

            var reasons = new List<string>();
            if (items.Any(i => string.IsNullOrWhiteSpace(i.Name)))
            {
                reasons.Add("Every question define needs a name.");
            }

            // Names are compared trimmed and upper-cased, so "Rate" and " rate " clash. Blank
            // names are skipped here because they were reported above, and each clashing group
            // adds one message quoting the first item's name.
            reasons.AddRange(items
                .Where(i => !string.IsNullOrWhiteSpace(i.Name))
                .GroupBy(i => i.Name.Trim().ToUpperInvariant())
                .Where(g => g.Count() > 1)
                .Select(g => $"The name {g.First().Name} is used by more than one question define."));

            if (reasons.Count == 0)
            {
                // VersionHash is sent back exactly as it was when the screen loaded the defines.
                var response = SaveQuestionDefines(new QuestionDefineListDto
                {
                    VersionHash = request.VersionHash,
                    QuestionDefines = items.Select(i => i.ToDto()).ToList()
                });
                // A null response or a null reason list counts as accepted.
                reasons.AddRange(response?.ReasonsWhySaveWasRejected ?? new List<string>());
            }

            if (reasons.Count > 0)
            {
                // All reasons go into one alert, joined by spaces; returning false tells the
                // caller the save did not happen.
                Alert.OfError("Save Question Defines", string.Join(" ", reasons));
                return false;
            }

            return true;
        }
    }
}
