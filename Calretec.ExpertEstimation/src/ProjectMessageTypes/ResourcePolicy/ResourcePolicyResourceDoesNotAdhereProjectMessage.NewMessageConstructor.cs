using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ResourcePolicy
{
    public partial class ResourcePolicyResourceDoesNotAdhereProjectMessage
    {
        /// <summary>
        /// A new message; its text is the message resource filled in with the given values, which
        /// are kept so that a copy can rebuild it.
        /// </summary>
        public ResourcePolicyResourceDoesNotAdhereProjectMessage(string policyName, string policyMessage, Guid entityId)
            : base(ProjectMessageSource.Policies, ProjectMessageViewAction.Highlight, ProjectMessageTypeResources.ResourcePolicyResourceDoesNotAdhere.FormatWith(policyName, policyMessage), null, entityId, entityName: policyName)
        {
            PolicyName = policyName;
            PolicyMessage = policyMessage;
        }
    }
}
