/*
 * Maintains a project's stored messages and the level assigned to each one. Every mutating method
 * loads the messages aggregate for writing through the shared unit of work, changes the Messages
 * collection, and raises ProjectMessagesChanged. Replacing and removing only raise the fact when
 * something actually changed. A message type's simple class name is the key everywhere: in the
 * project's level settings, in the level configuration dictionary, and in the resource lookups.
 * New messages take the project's configured level for their type, or else their own DefaultLevel.
 * The known types and their defaults are found by reflecting over the concrete ProjectMessage
 * subclasses in the assembly that declares ProjectMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Domain.Entities.ProjectMessagesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.ProjectMessages;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public class ProjectMessageManagementDomainService : DomainService, IProjectMessageManagementDomainService
    {
        private readonly IProjectMessagesRepository _projectMessagesRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IResultComparer<ProjectMessage> _projectMessageComparer;

        public ProjectMessageManagementDomainService(IProjectRepository projectRepository, IProjectMessagesRepository projectMessagesRepository,
                                                     IUnitOfWork unitOfWork, IResultComparer<ProjectMessage> projectMessageComparer)
        {
            _projectRepository = projectRepository;
            _projectMessagesRepository = projectMessagesRepository;
            _unitOfWork = unitOfWork;
            _projectMessageComparer = projectMessageComparer;
        }

        /// <summary>
        /// Every incoming message must carry the given source, or the method throws before anything
        /// is loaded. For example, with source A and messages from A and B, the error lists the
        /// distinct sources found, "A,B".
        /// </summary>
        public void ReplaceMessagesForProjectSource(Guid projectId, ProjectMessageSource source,
                                                    ProjectMessage[] messages)
        {
            //Check that none of the messages have a wrong Source value
            if (messages.Any(pm => pm.Source != source))
                throw new ExpertEstimationException(
                    "Attempted to replace messages from Project Source {0} with multiple Sources: {1}".FormatWith(source.ToString(), messages.Select(pm => pm.Source.ToString()).Distinct().Aggregate((a, b) => a + "," + b)));

            var projectMessages = _projectMessagesRepository.GetForWrite(projectId, _unitOfWork);

            var deprecatedMessages =
                projectMessages.Messages.Where(m => m.Source == source)
                                .ToArray(); //For the moment we burn the entire set, but could be smarter in later versions
            // When there is nothing to remove and nothing to add, the method returns early, so no
            // change fact is raised.
            if (messages.None() && deprecatedMessages.None())
                return; //Nothing to do here...

            
            // The removal loop walks the array snapshot taken above rather than the live
            // collection, which it could not modify while enumerating it.
            foreach (var deprecatedMessage in deprecatedMessages) projectMessages.Messages.Remove(deprecatedMessage);

            // Distinct uses the injected comparer to decide which messages are duplicates, and
            // keeps the first occurrence of each.
            var deduplicatedMessages = messages.Distinct(_projectMessageComparer).ToList(); //The client might send us some duplicates

            if (deduplicatedMessages.Any())
            {
                // Levels are set before the messages are added, so the stored messages already
                // carry the project's levels.
                ConfigureLevelsOfMessages(projectId, deduplicatedMessages);
                projectMessages.Messages.AddRange(deduplicatedMessages);
            }

            // The fact is raised whenever anything was removed or added. Replacing two old
            // messages with none still raises it.
            if (deprecatedMessages.Any() || deduplicatedMessages.Any())
                DomainFacts.Raise(new ProjectMessagesChanged(projectId));

        }

        /// <summary>
        /// The predicate is applied to messages from every source, not just one. Matches are copied
        /// to an array first so the collection can be modified safely during removal.
        /// </summary>
        public void RemoveSimilarMessages(Guid projectId, Func<ProjectMessage, bool> messagePredicate)
        {
            var projectMessages = _projectMessagesRepository.GetForWrite(projectId, _unitOfWork);

            var allMessages = projectMessages.Messages;

            var deprecatedMessages =
                allMessages.Where(messagePredicate)
                                .ToArray(); //For the moment we burn the entire set, but could be smarter in later versions
            if (deprecatedMessages.None())
                return; //Nothing to do here...

            foreach (var deprecatedMessage in deprecatedMessages) allMessages.Remove(deprecatedMessage);
            DomainFacts.Raise(new ProjectMessagesChanged(projectId));

        }

        /// <summary>
        /// Each stored message must have an entry for its type name, or the method throws. Messages
        /// already updated before the throw keep their new level on the loaded aggregate. The fact
        /// is raised even when the project has no messages.
        /// </summary>
        public void UpdateProjectMessageLevels(Guid projectId, Dictionary<string, ProjectMessageLevelConfiguration> projectMessageLevels)
        {
            var projectMessages = _projectMessagesRepository.GetForWrite(projectId, _unitOfWork);

            foreach (var projectMessage in projectMessages.Messages)
            {
                if (!projectMessageLevels.TryGetValue(projectMessage.GetType().Name, out var levelConfiguration))
                    throw new Exception("Failed to find Level for Project Message {0}".FormatWith(projectMessage.GetType().Name));

                projectMessage.Level = levelConfiguration.Level;
            }
            DomainFacts.Raise(new ProjectMessagesChanged(projectId));

        }

        /// <summary>
        /// Builds one configuration per concrete message type from its header attribute, its static
        /// DefaultMessageLevel, and resource entries named after the type. A message type may
        /// borrow any of these from the type named by its UseDetailsAttribute. A single type
        /// missing any part makes the whole call throw.
        /// </summary>
        public Dictionary<string, ProjectMessageLevelConfiguration> GetKnownProjectMessageTypesAndDefaultLevels()
        {
            //Retrieve all Types Names and Resource Texts
            var allResourceProperties = typeof(ProjectMessageTypeResources).GetProperties().ToDictionary(p => p.Name, p => p.GetValue(null)?.ToString() ?? string.Empty);

            //Retrieve all types defined in this assembly that inherit from ProjectMessage, and are concrete
            var messageTypes = Assembly.GetAssembly(typeof(ProjectMessage)).GetTypes()
                                       .Where(t => !t.IsAbstract)
                                       .Where(t => t.IsSubclassOf(typeof(ProjectMessage)))
                                       .ToArray();

            //Activate all these Messages, to be able to access their DefaultMessageLevel property
            var returnValue = new Dictionary<string, ProjectMessageLevelConfiguration>();
            foreach (var messageType in messageTypes)
            {
                //Verify they have a Heading Attribute defined, directly or through UseDetailsAttribute
                var header = messageType.GetCustomAttribute(typeof(ProjectMessageHeaderAttribute));
                var useDetails = messageType.GetCustomAttribute<UseDetailsAttribute>();
                if (header == null)
                {
                    // The header is only looked for on the referenced type when the type itself
                    // has none. A type without a header and without a UseDetailsAttribute is
                    // rejected.
                    if (useDetails != null)
                    {
                        header = useDetails?.ProjectMessageType.GetCustomAttribute(typeof(ProjectMessageHeaderAttribute));
                        if (header == null)
                            throw new Exception("Project Message Type {0} does not have a Header attribute assigned".FormatWith(messageType.Name));
                    }
                    else
                    {
                        throw new Exception("Project Message Type {0} does not have a Header attribute assigned".FormatWith(messageType.Name));
                    }
                }

                //Verify they have a Default Level property defined, directly or through UseDetailsAttribute
                var defaultLevelProperty = messageType.GetProperty("DefaultMessageLevel");
                ProjectMessageLevel defaultLevel;
                // The property is read with a null target, so it must be static. The UseDetails
                // path checks this explicitly before reading it.
                if (defaultLevelProperty == null)
                {
                    defaultLevelProperty = useDetails?.ProjectMessageType.GetProperty("DefaultMessageLevel");
                    if(defaultLevelProperty == null)
                        throw new Exception("Project Message Type {0} does not have a Default Message Level".FormatWith(messageType.Name));

                    if(!defaultLevelProperty.GetGetMethod().IsStatic)
                        throw new Exception("Method DefaultMessageLevel for Project Message Type {0} is not static.".FormatWith(messageType.Name));

                    defaultLevel = (ProjectMessageLevel)defaultLevelProperty.GetValue(null);
                }
                else
                {
                    defaultLevel = (ProjectMessageLevel)defaultLevelProperty.GetValue(null);
                }
                
                //Verify they have a Resource entry for Name and Resolution
                if (!allResourceProperties.TryGetValue(messageType.Name + "Name", out var name))
                    if(useDetails == null || !allResourceProperties.TryGetValue(useDetails.ProjectMessageType.Name+"Name", out name))
                        throw new Exception("Project Message Type {0} does not have a Resource Entry for Name".FormatWith(messageType.Name));
                
                // For a type named "Foo", the lookups use the keys "FooName" and "FooDescription".
                // If either is missing, the same key built from the UseDetails type's name is
                // tried instead.
                if (!allResourceProperties.TryGetValue(messageType.Name + "Description", out var description))
                    if(useDetails == null || !allResourceProperties.TryGetValue(useDetails.ProjectMessageType.Name + "Description", out description))
                        throw new Exception("Project Message Type {0} does not have a Resource Entry for Description".FormatWith(messageType.Name));

                // Dictionary.Add throws on a repeated key, so two concrete message types with the
                // same simple name, even in different namespaces, would make this method fail.
                returnValue.Add(messageType.Name, new ProjectMessageLevelConfiguration(messageType.Name, name, description,
                                                                                       defaultLevel, ((ProjectMessageHeaderAttribute)header).Heading));
            }

            return returnValue;
        }


        /// <summary>
        /// Uses the project's level settings, keyed by type name. For a message whose type has no
        /// entry there, the level falls back to that message's DefaultLevel.
        /// </summary>
        private void ConfigureLevelsOfMessages(Guid projectId, List<ProjectMessage> messages)
        {
            // The project is only read, not written; only the message objects passed in are
            // changed.
            var project = _projectRepository.GetForRead(projectId,false);
            var projectMessageSettings = project.ProjectMessageSettings;

            foreach (var projectMessage in messages)
            {
                projectMessage.Level = projectMessageSettings.ProjectMessageDefinedLevels.TryGetValue(projectMessage.GetType().Name, out var level)
                                        ? level
                                        : projectMessage.DefaultLevel;
            }
        }
    }



}
