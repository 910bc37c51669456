using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationResources
{
    /// <summary>
    /// Asks the quotation resources screen of the scope to insert resources as new lines at a
    /// line number (next to the target line, when one is given).
    /// </summary>
    public class InsertMultipleResourcesClientRequest : ScopedClientRequestBase
    {
        public InsertMultipleResourcesClientRequest(Guid scopeId, Guid? targetId, IEnumerable<ResourceModel> resources, int insertAtLineNumber)
            : base(scopeId)
        {
            TargetId = targetId;
            Resources = (resources ?? Enumerable.Empty<ResourceModel>()).ToArray();
            InsertAtLineNumber = insertAtLineNumber;
        }

        /// <summary>
        /// The line the resources were dropped on; null when there is none.
        /// </summary>
        public Guid? TargetId { get; }

        public IReadOnlyList<ResourceModel> Resources { get; }

        public int InsertAtLineNumber { get; }
    }
}
