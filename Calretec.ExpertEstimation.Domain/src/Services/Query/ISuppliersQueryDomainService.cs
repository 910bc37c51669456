/*
 * Declares one lookup returning a project's suppliers information DTO.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Suppliers;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface ISuppliersQueryDomainService
    {
        SuppliersInfoDto GetSuppliers(Guid projectId);
    }
}
