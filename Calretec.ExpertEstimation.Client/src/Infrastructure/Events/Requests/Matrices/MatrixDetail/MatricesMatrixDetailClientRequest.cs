/*
 * Four scoped request types for a matrix. Each passes its scope id to ScopedClientRequestBase and
 * adds only settable properties: the attribute metadata; a full detail with id, name, attributes,
 * templates and items; just the id and name; or just the items. No property is initialized, so the
 * arrays and the name stay null and MatrixId stays Guid.Empty until assigned.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Client.ViewModels.MatrixDetail;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Matrices.MatrixDetail
{
    public class MatrixAttributesMetadataClientRequest : ScopedClientRequestBase
    {
        public MatrixAttributesMetadataClientRequest(Guid scopeId) : base(scopeId)
        {
        }
        public IMatrixAttributeViewModel[] Items { get; set; }
    }

    /// <summary>
    /// Holds in one request what MatrixInfoClientRequest, MatrixItemsClientRequest and the
    /// attribute request carry separately, and adds the cost estimate templates.
    /// </summary>
    public class MatrixDetailClientRequest : ScopedClientRequestBase
    {
        public MatrixDetailClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public Guid MatrixId { get; set; }
        public string MatrixName { get; set; }
        public IMatrixAttributeViewModel[] Attributes { get; set; }
        public CostEstimateTemplateViewModel[] Templates { get; set; }
        public MatrixItemViewModel[] Items { get; set; }
    }

    public class MatrixInfoClientRequest : ScopedClientRequestBase
    {
        public MatrixInfoClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public Guid MatrixId { get; set; }
        public string MatrixName { get; set; }
    }

    public class MatrixItemsClientRequest : ScopedClientRequestBase
    {
        public MatrixItemsClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public MatrixItemViewModel[] Items { get; set; }
    }
}
