/*
 * Exposes an attachment's id and its length in bytes as an int.
 */
namespace Calretec.ExpertEstimation.Domain.Entities
{
    using System;

    public interface IHaveAttachment
    {
        Guid AttachmentId { get; }

        int AttachmentByteLength { get; }
    }
}
