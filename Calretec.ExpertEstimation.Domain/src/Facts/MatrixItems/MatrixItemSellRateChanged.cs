/*
 * Carries the project id, handed to ProjectRelatedFact, a matrix item id and its sell rate. The
 * rate may be null, and both values can only be set inside the class.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixItems
{
    public class MatrixItemSellRateChanged : ProjectRelatedFact
    {
        public MatrixItemSellRateChanged(Guid projectId, Guid matrixItemId, decimal? sellRate)
            : base(projectId)
        {
            MatrixItemId = matrixItemId;
            SellRate = sellRate;
        }

        public Guid MatrixItemId { get; private set; }
        public decimal? SellRate { get; private set; }
    }
}
