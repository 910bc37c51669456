/*
 * Contract for authenticating a Nancy request. It returns an AuthContext and, through the out
 * parameter, a Response for refused access. It also exposes API privileges and lists the projects
 * open to a group and endpoint privilege.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Security;
using Nancy;

namespace Calretec.ExpertEstimation.Server.WebSites.Services
{
    public interface IApiAuthenticationService
    {
        AuthContext Authenticate(NancyContext ctx, out Response unauthorizedResponse);

        ApiPrivileges ApiPrivileges { get; }

        IDictionary<Guid, IProjectAccessMetadata> GetAccessibleProjects(Guid groupId, Guid endPointPrivilegeId);
    }
}
