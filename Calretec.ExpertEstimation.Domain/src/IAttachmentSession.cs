using Calretec.ExpertEstimation.Domain.Entities.AttachmentAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain
{
    /// <summary>
    /// This is a disposable session over attachments. Metadata and binary data are read and written
    /// through separate calls.
    /// </summary>
    public interface IAttachmentSession : IDisposable
    {
        /// <summary>
        /// Whether or not the attachment with the specified id exists
        /// </summary>
        /// <param name="id">The id of the attachment in question</param>
        /// <returns>True if it exists, otherwise returns false</returns>
        bool Exists(Guid id);

        /// <summary>
        /// Loads the attachment with the specified id
        /// </summary>
        /// <param name="id">The id of the attachment in question</param>
        /// <returns>An attachment if one is found with the specified id, otherwise null</returns>
        Attachment Load(Guid id);

        /// <summary>
        /// Loads all of the attachment metadata (note that binary data is not included)
        /// </summary>
        /// <returns>An array of attachments</returns>
        Attachment[] LoadAllMetadata();

        /// <summary>
        /// Adds the specified attachment
        /// </summary>
        /// <param name="attachment">An attachment</param>
        void Add(Attachment attachment);

        /// <summary>
        /// Updates the specified attachment (note that binary data will not be updated)
        /// </summary>
        /// <param name="attachment">An attachment</param>
        /// <returns>True if the attachment was found and updated, otherwise returns false</returns>
        bool Update(Attachment attachment);

        /// <summary>
        /// Updates the binary data of the attachment with the specified id
        /// </summary>
        /// <param name="id">The id of the attachment in question</param>
        /// <param name="data">The binary data</param>
        /// <returns>True if the attachment was found and updated, otherwise returns false</returns>
        bool Update(Guid id, byte[] data);

        /// <summary>
        /// Deletes the attachment with the specified id
        /// </summary>
        /// <param name="id">The id of the attachment in question</param>
        /// <returns>True if the attachment was found and deleted, otherwise returns false</returns>
        bool Delete(Guid id);
    }
}
