/*
 * Scoped message that can carry a CostEstimateLayoutModel.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class UpdateLayoutClientMessage : ScopedClientMessageBase
    {
        public UpdateLayoutClientMessage(Guid scopeId) : base(scopeId)
        {
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public CostEstimateLayoutModel CostEstimateLayout { get; set; }
    }
}
