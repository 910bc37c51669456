/*
 * Reacts to a resource rename by having the overhead cost schedule item update service replace the
 * old resource name with the new one within the fact's project. All matching happens in the
 * service.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
    public class UpdateOverheadCostScheduleItems : EventHandlerBase, IHandle<ResourceRenamed>, IHandleFacts
    {
        private readonly Domain.Services.Update.IOverheadCostScheduleItemUpdateDomainService _updateService;

        public UpdateOverheadCostScheduleItems(IUnitOfWork unitOfWork,
            Domain.Services.Update.IOverheadCostScheduleItemUpdateDomainService updateService)
            : base(unitOfWork)
        {
            _updateService = updateService;
        }


        public void Handle(ResourceRenamed fact)
        {
            // FromName is the old name and Resource.Name the new one; the project id limits the
            // update to that project.
            _updateService.UpdateResourceName(fact.ProjectId, fact.FromName, fact.Resource.Name);
        }
    }
}
