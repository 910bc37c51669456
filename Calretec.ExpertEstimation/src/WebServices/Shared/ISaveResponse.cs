/*
 * A response for save operations, adding a settable list of reasons the save was rejected.
 */
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.WebServices.Shared
{
    public interface ISaveResponse : IResponse, IRequestResponse
    {
        List<string> ReasonsWhySaveWasRejected { get; set; }
    }
}
