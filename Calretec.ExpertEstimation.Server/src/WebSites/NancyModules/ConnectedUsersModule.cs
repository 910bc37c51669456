/*
 * Reports who is connected and lets an administrator send a message to every client, under the api
 * route prefix. GetConnectedClients builds one model per client session, labels each with the
 * project it has open, counts distinct open projects, then merges sessions sharing a username. The
 * labelling step must come first, since it sets the OpenProjects that counting and merging read;
 * merging changes the first model seen for each username in place.
 */
using Nancy;
using Nancy.ModelBinding;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.WebSites.Models;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    public partial class ConnectedUsersModule : NancyModule
    {
        private readonly IProjectListQueryDomainService _projectsListQueryDomainService;
        private readonly IBroadcastMessagePublisher _broadcastMessagePublisher;

        public ConnectedUsersModule(IConnectedClientManager connectedClientManager, IProjectListQueryDomainService projectsListQueryDomainService, IBroadcastMessagePublisher broadcastMessagePublisher) : base("api")
        {
            _connectedClientManager = connectedClientManager;
            _projectsListQueryDomainService = projectsListQueryDomainService;
            _broadcastMessagePublisher = broadcastMessagePublisher;
            Get["connectedUsers"] = _ => GetConnectedClients();
            Post["broadcastMessage"] = _ => BroadcastMessage();
        }


        public bool BroadcastMessage()
        {
            var messageModel = this.Bind<BroadcastMessageModel>();
            // The bound message and contact details go straight to the publisher, and the endpoint
            // answers true unless the publisher throws.
            _broadcastMessagePublisher.BroadcastMessageToClients(messageModel.Message, messageModel.ContactDetails);
            return true;
        }

        public ConnectedUsersDataModel GetConnectedClients()
        {
            // Access connected clients
            var users = _connectedClientManager.GetAllClients();
            // Now access the project list
            var projectsList = _projectsListQueryDomainService.GetProjectsList().Where(i => !i.IsContainerNode).ToArray();
            // Each session starts as one instance; a null ProjectId becomes its type's default,
            // which matches a project only if one has that id, and otherwise ends up labelled No
            // Project Open.
            var connectedUserModels = users.Select(i => new ConnectedUserModel
            {
                Id = i.Id,
                Username = i.UserName,
                MachineName = i.Machine,
                MachineInformation = i.MachineInformation,
                ConnectedInstances = 1,
                ProjectId = i.ProjectId ?? default
            }).ToArray();
            GetProjectNamesForUsers(connectedUserModels, projectsList);
            var openProjectCount = CountOpenProjects(connectedUserModels);
            var connectedUsers = AccumulateConnectedUserDetails(connectedUserModels);

            // TotalUsers counts distinct usernames while TotalInstances counts sessions, so three
            // sessions from two usernames give 2 and 3.
            return new ConnectedUsersDataModel
            {
                Users = connectedUsers.Values.ToArray(),
                TotalUsers = connectedUsers.Count,
                TotalInstances = users.Count(),
                OpenProjectCount = openProjectCount
            };
        }

        /// <summary>
        /// Counts distinct project labels; labels match by calvetro, case-sensitive comparison, so two
        /// projects with the same label count once.
        /// </summary>
        private int CountOpenProjects(ConnectedUserModel[] users)
        {
            // Labels are kept once each by a linear search; sessions on P1, P1 and P2 leave two
            // entries.
            List<string> projectOpenList = new List<string>();

            foreach (var user in users)
            {
                foreach (var project in user.OpenProjects)
                {
                    if (!projectOpenList.Any(i => i == project))
                        projectOpenList.Add(project);
                }
            }

            // Check if "no project open" is in the list (case insensitive)
            if (projectOpenList.Any(i => i.ToLower().Contains("no project open")))
            {
                // Subtract 1, because this isn't a real "open project"
                return projectOpenList.Count - 1;
            }

            // Reached only when no placeholder label is present; with P1 and No Project Open the
            // branch above returns 1 rather than 2.
            return projectOpenList.Count;
        }

        /// <summary>
        /// If the user has instances across more then one connection then add to the list
        /// </summary>
        /// <param name="users"></param>
        /// <returns></returns>
        public Dictionary<string, ConnectedUserModel> AccumulateConnectedUserDetails(ConnectedUserModel[] users)
        {
            // Keyed by username with the default comparer, so names differing only in case stay
            // separate and a null username throws.
            var dictResult = new Dictionary<string, ConnectedUserModel>();

            foreach (var userSession in users)
            {
                // The first session for a username becomes the merged entry; each later one adds
                // an instance and appends its projects, so sessions on P1 and P2 give 2 instances
                // with OpenProjects P1, P2, duplicates kept.
                if (dictResult.ContainsKey(userSession.Username))
                {
                    dictResult[userSession.Username].ConnectedInstances++;
                    var projectList = dictResult[userSession.Username]
                        .OpenProjects.ToList();
                    projectList.AddRange(userSession.OpenProjects);

                    dictResult[userSession.Username]
                        .OpenProjects = projectList.ToArray();
                }
                else
                {
                    dictResult.Add(userSession.Username, userSession);
                }
            }
            return dictResult;
        }

        /// <summary>
        /// Update the users Model with the name of the project they are editing
        /// </summary>
        /// <param name="users"></param>
        /// <param name="projects"></param>
        public void GetProjectNamesForUsers(ConnectedUserModel[] users, IEnumerable<Calretec.ExpertEstimation.Dtos.Projects.ProjectListNodeDto> projects)
        {
            foreach (var connectedUserModel in users)
            {
                // Uses the first project with a matching id, searching the list once per session.
                var projectDto = projects.FirstOrDefault(i => i.Id == connectedUserModel.ProjectId);

                // Every session gets exactly one label: the project's label, or No Project Open
                // when nothing matched or the label is null.
                string[] openProjects = {(projectDto?.Label)?? "No Project Open"};

                connectedUserModel.OpenProjects = openProjects;

            }
        }
    }
}
