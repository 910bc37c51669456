/*
 * An empty fact implementing IFact directly, so unlike ProjectRelatedFact subclasses it carries no
 * project id or other data.
 */
using Autofac;
using Autofac.Core;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using Calretec.ExpertEstimation.Extensions;
using SmartAssembly.Attributes;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectFoldersUpdated : IFact
    {
    }
}
