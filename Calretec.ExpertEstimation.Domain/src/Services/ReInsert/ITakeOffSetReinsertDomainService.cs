/*
 * Declares the take-off set reinsert mapping: one ITakeOffSet with its project id becomes a
 * TakeOffSetReinsertModel, and any number of models for a project go back, returning a
 * ReInsertTakeOffSetsResponse.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Calretec.ExpertEstimation.Dtos.TakeOffSets;
    using ExpertEstimation.Interfaces;
    using WebServices.TakeOffSets;
    using System;
    using System.Collections.Generic;

    public interface ITakeOffSetReinsertDomainService
    {
        TakeOffSetReinsertModel ToReinsertModel(Guid projectId, ITakeOffSet takeOffSet);

        ReInsertTakeOffSetsResponse FromReinsertModel(Guid projectId, IEnumerable<TakeOffSetReinsertModel> models);
    }
}
