using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    /// <summary>
    /// Holds the updated lines of one take off set and the prorata quantity updates they need. The
    /// constructor keeps the array and collection as passed, so later changes to them show through
    /// this model.
    /// </summary>
    public sealed class UpdateTakeOffSetLinesOperationModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTakeOffSetLinesOperationModel"/> class.
        /// </summary>
        /// <param name="takeOffSetId">Id of the take off set these updates are for.</param>
        /// <param name="lines">Updated lines.</param>
        /// <param name="prorataRequests">Prorata updates required for the lines.</param>
        public UpdateTakeOffSetLinesOperationModel(Guid takeOffSetId, TakeOffLineDto[] lines, IReadOnlyCollection<UpdateQuantityRequestDto> prorataRequests)
        {
            TakeOffSetId = takeOffSetId;
            Lines = lines;
            ProrataRequests = prorataRequests;
        }

        /// <summary>
        /// Gets Id of the take off set these updates are for.
        /// </summary>
        public Guid TakeOffSetId { get; }

        /// <summary>
        /// Gets the updated lines.
        /// </summary>
        public TakeOffLineDto[] Lines { get; }

        /// <summary>
        /// Gets the prorata updates required.
        /// </summary>
        public IReadOnlyCollection<UpdateQuantityRequestDto> ProrataRequests { get; }
    }
}
