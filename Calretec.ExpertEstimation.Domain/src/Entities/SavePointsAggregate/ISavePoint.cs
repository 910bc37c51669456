/*
 * Save point entity with a name, description, UTC creation time, saved result values and an
 * attachment, plus a flag for whether that attachment includes save points.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    public interface ISavePoint : IEntity, IIdentifiable, IHaveAttachment
    {
        string Name { get; }
        string Description { get; }
        DateTimeOffset UtcCreatedDate { get; }
        ISavePointValues Results { get; }
        bool AttachmentIncludesSavePoints { get; }
    }
}
