/*
 * Event handler that receives a unit of work, a resource DTO service and a tags extractor service
 * through its constructor. It keeps the two services in fields and starts each instance with two
 * empty dictionaries.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetRemoved
{
    public class QueueMessageToClients : EventHandlerBase
    {
        private readonly IResourceDtoDomainService _resourceDtoDomainService;
        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;
        /// <summary>
        /// Maps a resource id to its DTO, created empty for each handler instance.
        /// </summary>
        private readonly IDictionary<Guid, ResourceDto> _removedResources = new Dictionary<Guid, ResourceDto>();
        /// <summary>
        /// Maps a tag string to an integer, created empty for each handler instance.
        /// </summary>
        private readonly IDictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();

        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceDtoDomainService resourceDtoDomainService, ITagsExtractorDomainService tagsExtractorDomainService) : base(unitOfWork)
        {
            _resourceDtoDomainService = resourceDtoDomainService;
            _tagsExtractorDomainService = tagsExtractorDomainService;
        }
    }
}
