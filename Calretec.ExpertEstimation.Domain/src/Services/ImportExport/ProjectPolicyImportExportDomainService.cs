/*
 * Moves a project's policy list between the policies aggregate and an array of export models.
 * Export maps each stored policy to its definition id and name. Import runs only for a non-empty
 * incoming list: it loads the aggregate for writing in the current unit of work and adds one new
 * ProjectPolicy per exported entry. Import never removes policies the project already has, so how
 * repeated entries are treated depends on AddPolicy.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectPoliciesAggregate;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ProjectPolicyImportExportDomainService : DomainServiceThatWritesAggregates, IProjectPolicyImportExportDomainService
    {
        private readonly IProjectPoliciesRepository _projectPoliciesRepository;

        public ProjectPolicyImportExportDomainService(IUnitOfWork unitOfWork,
                                                        IProjectPoliciesRepository projectPoliciesRepository) : base(unitOfWork)
        {
            _projectPoliciesRepository = projectPoliciesRepository;
        }


        public ProjectPolicyExportModel[] Export(Guid projectId)
        {
            var policies = _projectPoliciesRepository.GetForRead(projectId, true).Policies;
            var result = policies.Select(p => new ProjectPolicyExportModel
            {
                PolicyDefinitionId = p.PolicyDefinitionId,
                PolicyName = p.PolicyName
            }).ToArray();
            return result;
        }

        public void Import(IProjectImportContext importContext)
        {
            // A null or empty list returns before the aggregate is loaded for writing, so the
            // project's policies are left as they were.
            if (importContext.ExportModel.Policies.IsNullOrEmpty())
            {
                return;
            }
            
            var projectPolicies = _projectPoliciesRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            foreach (var policy in importContext.ExportModel.Policies)
            {
                // Only the definition id and the name cross over; each domain policy is built
                // fresh from those two values.
                var domainPolicy = new ProjectPolicy(policy.PolicyDefinitionId, policy.PolicyName);
                projectPolicies.AddPolicy(domainPolicy);
            }
        }
    }
}
