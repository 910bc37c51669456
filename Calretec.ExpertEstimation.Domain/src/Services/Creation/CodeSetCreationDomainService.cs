/*
 * Creates a new code set for a project by adding it to the project's code-set aggregate, loaded
 * for write through the shared unit of work, and returns only the id of the created set.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.WebServices.CodeSet;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class CodeSetCreationDomainService : DomainServiceThatWritesAggregates, ICodeSetCreationDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public CodeSetCreationDomainService(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public AddCodeSetResponse Create(Guid projectId, AddCodeSetRequest request)
        {
            // The aggregate returns the added set, so its Id can be read back for the response.
            var createdCodeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).AddCodeSet(projectId);

            return new AddCodeSetResponse { CodeSetId = createdCodeSet.Id };
        }
    }

}
