/*
 * Applies an incoming attribute list to one take-off inside the project's take-off sets loaded for
 * write. The incoming and existing attributes are matched by Id and split into additions, removals
 * and edits. These are then applied to the take-off through the unit of work held by the base
 * class.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class TakeOffAttributeUpdateDomainService : DomainServiceThatWritesAggregates, ITakeOffAttributeUpdateDomainService
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public TakeOffAttributeUpdateDomainService(ITakeOffSetRepository takeOffSetRepository, IUnitOfWork unitOfWork) :
            base(unitOfWork)
        {
            _takeOffSetRepository = takeOffSetRepository;
        }

        public SetTakeOffAttributesResponse Update(Guid projectId, TakeOffAttributeMetadataListDto takeOffAttributesList)
        {
            var response = new SetTakeOffAttributesResponse();
            var takeOffs = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            // Single throws if the take-off id matches no item or more than one.
            var takeOff = takeOffs.Items.Single(m => m.Id == takeOffAttributesList.TakeOffId);
            var existingAttributes = takeOff.TakeOffAttributeList.Items;
            // ToDictionary throws if two incoming attributes share an Id.
            var incomingAttributesLookup = takeOffAttributesList.TakeOffAttributes.ToDictionary(a => a.Id);

            // For example, with existing {A, B} and incoming {B, C}, additions is {C}, removals is
            // {A} and edits is {B}. Each set is materialised with ToArray before any change, so
            // adding or removing attributes does not change what is in them.
            var additions = takeOffAttributesList.TakeOffAttributes.Where(a => existingAttributes.None(ea => ea.Id == a.Id)).ToArray();
            var removals = existingAttributes.Where(ea => !incomingAttributesLookup.ContainsKey(ea.Id)).ToArray();
            var edits = existingAttributes.Where(ea => incomingAttributesLookup.ContainsKey(ea.Id)).ToArray();

            takeOff.AddAttributes(projectId, additions);
            takeOff.RemoveAttributes(projectId, removals);

            // Name, description and sort order are all overwritten from the incoming attribute,
            // even where a value is unchanged.
            foreach (var edit in edits)
            {
                var updatedTakeOffAttribute = incomingAttributesLookup[edit.Id];
                edit.SetName(projectId, updatedTakeOffAttribute.Name);
                edit.SetDescription(projectId, updatedTakeOffAttribute.Description);
                edit.SetSortOrder(projectId, updatedTakeOffAttribute.SortOrder);
            }
            return response;
        }
    }
}
