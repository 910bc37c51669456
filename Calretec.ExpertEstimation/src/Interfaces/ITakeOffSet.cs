using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// A named take-off with its own define and attribute lists. Every mutator takes the project id
    /// of the change.
    /// </summary>
    public interface ITakeOffSet : IEntity, IIdentifiable, IGetPersisted
    {
        string Name { get; }
        string Description { get; }
        string ReferenceName { get; }
        IUpdateableTakeOff TakeOff { get; }
        ITakeOffDefineList TakeOffDefineList { get; }
        ITakeOffAttributeList TakeOffAttributeList { get; }

        void SetDescription(Guid projectId, string description);

        void SetName(Guid projectId, string name);

        void SetReferenceName(Guid projectId, string referenceName);

        /// <summary>
        /// Replaces the whole set of lines with the given ones rather than merging them, and
        /// returns the web-service response for the update.
        /// </summary>
        UpdateTakeOffResponse ResetTakeOffLines(Guid projectId, ICollection<TakeOffLineDto> lines);

        void AddAttributes(Guid projectId, TakeOffAttributeMetadataDto[] attributes);

        /// <summary>
        /// Takes attribute instances rather than metadata, so only attributes already on the set
        /// can be removed.
        /// </summary>
        void RemoveAttributes(Guid projectId, ITakeOffAttribute[] attributes);

        /// <summary>
        /// Checks the given defines to see if they are being referenced by the take off set's take off lines.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="definesToRemove"></param>
        /// <returns>A list of the defines that are being referenced by this take off set's lines. Empty list if none.</returns>
        List<string> AreDefinesBeingReferenced(Guid projectId, IReadOnlyCollection<string> definesToRemove);
    }
}
