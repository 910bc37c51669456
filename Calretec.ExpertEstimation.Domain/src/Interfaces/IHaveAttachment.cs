/*
 * Refers to an attachment by id and exposes its length in bytes.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Interfaces
{
    public interface IHaveAttachment
    {
        Guid AttachmentId { get; }
        int AttachmentByteLength { get; }
    }
}
