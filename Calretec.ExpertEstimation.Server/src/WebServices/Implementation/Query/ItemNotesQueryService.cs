/*
 * Returns all item notes of the caller's current project. The project id comes from
 * ICurrentContext, and the domain service's result is copied into a list on the response.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.ItemNotes.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    /// <summary>
    /// Service implementation of the item notes query service.
    /// </summary>
    public class ItemNotesQueryService : IItemNotesQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly IItemNotesQueryDomainService _itemNotesQueryDomainService;

        public ItemNotesQueryService(ICurrentContext currentContext, IItemNotesQueryDomainService itemNotesQueryDomainService)
        {
            _currentContext = currentContext;
            _itemNotesQueryDomainService = itemNotesQueryDomainService;
        }

        /// <summary>
        /// Gets all item notes.
        /// </summary>
        public GetItemNotesResponse GetItemNotes(GetItemNotesRequest request)
        {
            var response = _itemNotesQueryDomainService.GetAllItemNotes(_currentContext.ProjectId);
            // ToList materializes whatever sequence the domain service returned, so the response
            // carries a concrete list rather than a deferred query.
            return new GetItemNotesResponse() { ItemNotes = response.ToList() };
        }
    }
}
