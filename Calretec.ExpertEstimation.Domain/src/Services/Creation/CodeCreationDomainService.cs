/*
 * Adds a new code beneath a parent in one code set of a project, then reports it. The code set
 * comes from the project's code-set aggregate, loaded for write through the shared unit of work. A
 * name is derived from "Code" and the names of the parent's existing children, a CodeAdded fact is
 * raised, and the new code is returned as a DTO.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Code;
using CsExceptions = Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class CodeCreationDomainService : DomainServiceThatWritesAggregates, ICodeCreationDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICodeDtoDomainService _codeDtoDomainService;

        public CodeCreationDomainService(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository, ICodeDtoDomainService codeDtoDomainService)
           : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _codeDtoDomainService = codeDtoDomainService;
        }

        public AddCodeResponse AddCode(Guid projectId, Guid codeSetId, Guid parentId)
        {
            // First throws if the aggregate holds no code set with this id.
            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).Items.First(i => i.Id == codeSetId);
            var parentCode = codeSet.GetCode(parentId, false, "");

            // An empty parent id is let through even when no code is found for it, but any other
            // id must resolve to a code.
            if (parentId != Guid.Empty && parentCode is null)
                throw new CsExceptions.ExpertEstimationException("Could not locate the Level");

            // Only the names of codes under the same parent are passed, so the new name is derived
            // against its siblings alone.
            var existingCodeNames = codeSet.Items.Where(i => i.ParentId == parentId).Select(i => i.Name).ToArray();
            var validCodeName = "Code".ToUniqueString(existingCodeNames);

            var newCode = codeSet.AddCode(parentId, validCodeName);

            DomainFacts.Raise(new CodeAdded(projectId, newCode, codeSetId));

            var newCodeDto = _codeDtoDomainService.ToDto(codeSetId, newCode);

            return new AddCodeResponse {NewCode = newCodeDto};
        }
    }
}
