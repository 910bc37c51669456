/*
 * Builds and restores re-insert snapshots of whole take-off sets. ToReinsertModel copies a set's
 * own fields and hands its take-off, define list and attribute list to
 * ITakeOffReinsertDomainService. FromReinsertModel loads the project's take-off sets for writing
 * under the inherited unit of work and re-inserts each model through that aggregate. It then
 * returns the ids of the sets the aggregate produced.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
  public class TakeOffSetReinsertDomainService :
    DomainServiceThatWritesAggregates,
    ITakeOffSetReinsertDomainService
  {
    private readonly ITakeOffSetRepository _takeOffSetRepository;
    private readonly ITakeOffReinsertDomainService _takeOffReinsertDomainService;

    public TakeOffSetReinsertDomainService(
      IUnitOfWork unitOfWork,
      ITakeOffSetRepository takeOffSetRepository,
      ITakeOffReinsertDomainService takeOffReinsertDomainService) : base(unitOfWork)
    {
      _takeOffSetRepository = takeOffSetRepository;
      _takeOffReinsertDomainService = takeOffReinsertDomainService;
    }

    public TakeOffSetReinsertModel ToReinsertModel(
      System.Guid projectId,
      ITakeOffSet takeOffSet)
    {
      return new TakeOffSetReinsertModel
      {
        Id = takeOffSet.Id,
        Name = takeOffSet.Name,
        Description = takeOffSet.Description,
        ReferenceName = takeOffSet.ReferenceName,
        TakeOff = _takeOffReinsertDomainService.ToReinsertModel(takeOffSet.TakeOff),
        TakeOffDefineList = _takeOffReinsertDomainService.DefineListToReInsertModel(takeOffSet.TakeOffDefineList),
        TakeOffAttributeList = _takeOffReinsertDomainService.AttributeListToReinsertModel(takeOffSet.TakeOffAttributeList)
      };
    }

    public ReInsertTakeOffSetsResponse FromReinsertModel(
      System.Guid projectId,
      IEnumerable<TakeOffSetReinsertModel> models)
    {
      // The aggregate is fetched once for write and shared by every re-insert below, so all models
      // land in the same instance under one unit of work.
      var takeOffSets = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
      var inserted = models
        .Select(m => takeOffSets.ReInsertTakeOffSet(
          projectId,
          m.Id,
          m.Name,
          m.Description,
          m.ReferenceName,
          _takeOffReinsertDomainService.FromReinsertModel(m.TakeOff),
          _takeOffReinsertDomainService.DefineListFromReinsertModel(
            m.TakeOffDefineList),
          _takeOffReinsertDomainService.AttributeListFromReinsertModel(m.TakeOffAttributeList))).ToArray();

      return new ReInsertTakeOffSetsResponse
      {
        ReinsertedTakeOffSetIds = inserted.Select(r => r.Id).ToList()
      };
    }
  }
}
