/*
 * Records a named save point of a project: the captured result values, metadata about a stored
 * attachment (its id, byte length and whether it includes save points) and a UTC creation time.
 * Names must be 1 to 255 characters. Renames and description edits raise domain facts carrying the
 * project id, and only when the value actually changes. Attachment, results and creation time are
 * get-only after construction.
 */
using Newtonsoft.Json;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints;
using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate
{
    [ProtoContract(Surrogate = typeof(SavePointSurrogate))]
    public class SavePoint : Entity, IUpdateableSavePoint, IHaveAttachment
    {
        public SavePoint() { }

        /// <summary>
        /// Validates the name length before assigning anything, so a failing name leaves no partly
        /// built save point. The creation time is taken from the current UTC clock.
        /// </summary>
        public SavePoint(string name, string description, ISavePointValues results, Guid attachmentId,
            int attachmentByteLength, bool attachmentIncludesSavePoints)
        {
            if (name.Length < 1 || name.Length > 255)
            {
                throw new ExpertEstimationException("The SavePoint name must be between 1 and 255 characters long.");
            }

            UtcCreatedDate = DateTimeOffset.UtcNow;
            Name = name;
            Description = description;
            AttachmentId = attachmentId;
            Results = results;
            AttachmentByteLength = attachmentByteLength;
            AttachmentIncludesSavePoints = attachmentIncludesSavePoints;
        }

        /// <summary>
        /// Chains through the validating constructor, so loaded data is length-checked too. It then
        /// overwrites the creation time with the stored value, so a reloaded save point keeps its
        /// original timestamp.
        /// </summary>
        [JsonConstructor]
        public SavePoint(DateTimeOffset utcCreatedDate, string name, string description, ISavePointValues results, Guid attachmentId, int attachmentByteLength, bool attachmentIncludesSavePoints)
            : this(name, description, results, attachmentId, attachmentByteLength, attachmentIncludesSavePoints)
        {
            UtcCreatedDate = utcCreatedDate;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public Guid AttachmentId { get; }
        public int AttachmentByteLength { get; }
        public bool AttachmentIncludesSavePoints { get; }
        public DateTimeOffset UtcCreatedDate { get; }
        public ISavePointValues Results { get; }

        /// <summary>
        /// The equality check comes first, so passing the current name returns without validation
        /// or a fact. For example, a 300-character name already in place would not throw here.
        /// </summary>
        public void SetName(Guid projectId, string newName)
        {
            if (newName == Name)
            {
                return;
            }

            if (newName.Length < 1 || newName.Length > 255)
            {
                throw new ExpertEstimationException("The SavePoint name must be between 1 and 255 characters long.");
            }

            // This reserved name is checked only on rename; the constructors check length alone.
            if (newName == "Current Project Values")
            {
                throw new ExpertEstimationException("The SavePoint name used is reserved.");
            }

            Name = newName;

            DomainFacts.Raise(new ProjectSavePointNameChangedFact(projectId, this));
        }

        /// <summary>
        /// Descriptions have no length or content rules. Only an actual change raises the fact.
        /// </summary>
        public void SetDescription(Guid projectId, string newDescription)
        {
            if (newDescription == Description)
            {
                return;
            }

            Description = newDescription;

            DomainFacts.Raise(new ProjectSavePointDescriptionChangedFact(projectId, this));
        }
    }
}
