using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments.Query;
using Calretec.ExpertEstimation.Extensions;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectAttachments
{
    /// <summary>
    /// Data Model for the readonly ProjectAttachmentDto
    /// </summary>
    public class ProjectAttachmentDataModel
    {
        public ProjectAttachmentDataModel(ProjectAttachmentDto dto)
        {
            Id = dto.Id;
            AttachmentId = dto.AttachmentId;
            MimeType = dto.MimeType;
            Name = dto.Name;
            Comment = dto.Comment;
            // Duplicate cell names in the transfer object make dictionary building throw, because
            // the names become keys.
            NamedCells = dto.NamedCells.ToDictionaryWithCapacity(k => k.Name, v => v.Value);
        }

        /// <summary>
        /// The AttachmentProject Id     
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// The ID of the underlying attachment
        /// </summary>
        public Guid AttachmentId { get; }

        /// <summary>
        /// The MIME type of the underlying attachment. This is a means to provide type of attachment.
        /// </summary>
        public string MimeType { get; }

        /// <summary>
        /// The name of the underlying attachment e.g. ‘My_Attachment.xlxs’. This is the actual filename of the attachment.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// see <see cref="ProjectAttachmentDto.Comment"/>
        /// </summary>
        public string Comment { get; private set; }

        /// <summary>
        /// The NamedCells defined for the underlying attachment, including a value as read from the attachment.
        /// </summary>
        public Dictionary<string, decimal> NamedCells { get; }

        /// <summary>
        /// View option only; it is set on this client model and is not read from the transfer
        /// object.
        /// </summary>
        public bool ShowNumericNamedCellsOnly { get; set; }

        /// <summary>
        /// Order matters: removals run first, then updates, then additions. A name that is both
        /// removed and added therefore ends up present with the added value.
        /// </summary>
        public void UpdateNameCells(SpreadsheetDefineUpdateDto updateDto)
        {
            foreach (var removed in updateDto.Removed)
            {
                if (NamedCells.ContainsKey(removed.Name))
                {
                    NamedCells.Remove(removed.Name);
                }
            }

            // Updates for names not already present are ignored; only Added can create an entry.
            foreach (var updated in updateDto.Updated)
            {
                if (NamedCells.ContainsKey(updated.Name))
                {
                    NamedCells[updated.Name] = updated.Value;
                }
            }

            // Adding a name that already exists overwrites its value instead of throwing, as
            // Dictionary.Add would.
            foreach (var added in updateDto.Added)
            {
                if (NamedCells.ContainsKey(added.Name))
                {
                    NamedCells[added.Name] = added.Value;
                }
                else
                {
                    NamedCells.Add(added.Name, added.Value);
                }
            }
        }

        /// <summary>
        /// Returns whether the comment changed, so callers can skip saving when it did not. The
        /// check is ordinal string equality, and null matches null.
        /// </summary>
        public bool UpdateComment(string comment)
        {
            if (Comment == comment)
            {
                return false;
            }

            Comment = comment;
            return true;
        }
    }
}
