/*
 * Builds the project list as a single tree for the api/projects endpoint. Flat nodes from the
 * query service are mapped to view models, grouped by parent id and attached recursively beneath a
 * synthetic root whose id is Guid.Empty. While attaching, a node that inherits privileges loses
 * them when its parent has none. The response also carries a flag telling whether any node lacked
 * assigned privileges.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Nancy;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public class ProjectsModule : NancyModule
    {
        private readonly IProjectListQueryDomainService _projectListQueryDomainService;

        public ProjectsModule(IProjectListQueryDomainService projectListQueryDomainService)
            : base("api")
        {
            _projectListQueryDomainService = projectListQueryDomainService;

            Get["projects"] = _ => ListProjects();
        }

        private Response ListProjects()
        {
            Log.Debug("[S:PM] Security Portal has requested Projects List");
            return Response.AsJson(this.BuildProjectsList(), HttpStatusCode.OK);
        }

        private ProjectListModel BuildProjectsList()
        {
            Log.Debug("[S:PM] Building Projects List");
            var nodes = _projectListQueryDomainService.GetProjectsList();

            // This Select is deferred, so Count, Any and BuildTree each enumerate it again and get
            // fresh model objects; the unassigned flag therefore reflects the service values
            // before inheritance is applied.
            IEnumerable<ProjectsListNodeModel> nodesEnumerable = nodes.Select(n => new ProjectsListNodeModel()
            {
                ParentId = n.ParentId,
                Id = n.Id,
                IsContainerNode = n.IsContainerNode,
                Label = n.Label,
                IsInherited = n.IsInherited,
                PrivilegesAssigned = n.PrivilegesAssigned
            });

            Log.Debug($"[S:PM] {nodesEnumerable.Count()} nodes loaded");

            bool unassignedNodesExist = nodesEnumerable.Any(i => !i.PrivilegesAssigned);

            ProjectsListNodeModel projectsTree = BuildTree(nodesEnumerable);

            return new ProjectListModel
            {
                ProjectsList = projectsTree,
                UnassignedNodesExist = unassignedNodesExist
            };
        }

        private static ProjectsListNodeModel BuildTree(IEnumerable<ProjectsListNodeModel> nodesEnumerable)
        {
            Log.Debug("[S:PM] Building projects list tree");

            var all = nodesEnumerable
                .GroupBy(i => i.ParentId);

            var root = CreateRootNode();

            // Only groups with a parent id become entries, so nodes whose ParentId is null never
            // appear in the tree, while nodes whose ParentId is Guid.Empty become children of the
            // root.
            var dic = all
                .Where(g => g.Key != null)
                .ToDictionary(g => g.Key.Value, g => g.ToList());

            try
            {
                // If attaching fails, the error is logged and the partly built root is still
                // returned.
                AddChildren(root, dic);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error building projects list tree");
            }

            return root;
        }

        private static void AddChildren(ProjectsListNodeModel node, IDictionary<Guid, List<ProjectsListNodeModel>> nodesDictionary)
        {
            if (nodesDictionary.ContainsKey(node.Id))
            {
                // Ordering by IsContainerNode puts non-container nodes before containers, then
                // sorts each group by label.
                node.Children = nodesDictionary[node.Id].OrderBy(i => i.IsContainerNode).ThenBy(i => i.Label).ToArray();
                foreach (var child in node.Children)
                {
                    // The flag is set before recursing, so it cascades: a parent without
                    // privileges clears an inheriting child, which then clears its own inheriting
                    // children.
                    if (node.PrivilegesAssigned == false && child.IsInherited)
                        child.PrivilegesAssigned = false;
                    AddChildren(child, nodesDictionary);
                }
            }
            else
                node.Children = new List<ProjectsListNodeModel>();
        }

        private static ProjectsListNodeModel CreateRootNode()
        {
            // The root is a container with privileges assigned, so its direct children keep their
            // own flags.
            return new ProjectsListNodeModel()
            {
                Id = Guid.Empty,
                ParentId = null,
                IsContainerNode = true,
                Label = "Root",
                IsInherited = false,
                PrivilegesAssigned = true,
            };
        }
    }
}
