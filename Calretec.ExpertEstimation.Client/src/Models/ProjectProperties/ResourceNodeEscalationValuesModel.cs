using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Models.ProjectProperties
{
    /// <summary>
    /// The escalation steps of one node (resource, resource category or type) of the escalation
    /// tree.
    /// </summary>
    public class ResourceNodeEscalationValuesModel
    {
        public Guid Id { get; set; }

        public List<ResourceTypeEscalationModel> EscalationValues { get; set; } = new List<ResourceTypeEscalationModel>();
    }
}
