/*
 * Pairs a scope Guid, passed to the base constructor, with a GroupingCustomisationModel set once
 * at construction.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectAnalysis
{
    public class NewChildCustomisationAddedScopedClientMessage : ScopedClientMessageBase
    {
        public NewChildCustomisationAddedScopedClientMessage(Guid scopeId , GroupingCustomisationModel groupingCustomisationModel) : base(scopeId)
        {
            GroupingCustomisationModel = groupingCustomisationModel;
        }

        /// <summary>
        /// Only the reference is fixed; the model object is shared with the sender, so its state
        /// can still change after the message is built.
        /// </summary>
        public GroupingCustomisationModel GroupingCustomisationModel { get; }
   
    }
}
