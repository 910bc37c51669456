/*
 * Keeps a usage count per tag for cost estimate lines. Load replaces the counts with the totals
 * from the tags query service, and the two handlers add to or subtract from those counts as tags
 * are attached to or taken off lines. IsLoaded publishes a loaded message only when it becomes
 * true, and Tags exposes just the sorted names.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.Dtos.Tags.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class TagsProvider : ITagsProvider,
        IHandle<CostEstimateLineTagsAddedMessage>,
        IHandle<CostEstimateLineTagsRemovedMessage>
    {
        #region ** Member fields **
        private readonly ITagsQueryService _tagsQueryService;
        private readonly IClientEventBroker _eventBroker;

        private bool _isLoaded;
        /// <summary>
        /// Maps tag name to its count; a removal drops the tag once its count reaches zero or
        /// below.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _tagsDictionary = new ConcurrentDictionary<string, int>();
        #endregion ** Member fields **

        #region ** Constructors **
        public TagsProvider(ITagsQueryService tagsQueryService, IClientEventBroker eventBroker)
        {
            _tagsQueryService = tagsQueryService;
            _eventBroker = eventBroker;
        }
        #endregion ** Constructors **

        #region ** IModelDataProvider Implementation **
        public bool IsLoaded
        {
            get => _isLoaded;

            // Only a true value is announced; Clear sets false without publishing.
            private set
            {
                _isLoaded = value;

                if (_isLoaded)
                    _eventBroker.PublishClientMessage(new TagsProviderLoadedClientMessage());
            }
        }
        #endregion ** IModelDataProvider Implementation **

        #region ** ITagsProvider Implementation **
        /// <summary>
        /// Sorted again from the current keys on every read; the counts themselves are not exposed.
        /// </summary>
        public IEnumerable<string> Tags => _tagsDictionary.Keys.OrderBy(i => i);

        public void Clear()
        {
            _tagsDictionary.Clear();
            IsLoaded = false;
        }

        public void Load(CancellationToken cancelToken)
        {
            // A cancelled load leaves the dictionary empty and the provider not loaded.
            Clear();

            if (cancelToken.IsCancellationRequested)
                return;

            var queryRequest = new GetTagsRequest();
            var theirTags = _tagsQueryService.GetTags(queryRequest).TagsInfo.TagsCount;
            _tagsDictionary.AddRange(theirTags);

            IsLoaded = true;
        }
        #endregion ** ITagsProvider Implementation **

        #region ** IHandle Messages **
        [HandleInBackground]
        public void Handle(CostEstimateLineTagsAddedMessage message)
        {
            message.Tags.ForEach(kvp =>
            {
                // A new tag starts at the message's count, and an existing one gets it added: 3
                // held plus 2 added gives 5.
                _tagsDictionary.AddOrUpdate(kvp.Key, kvp.Value, (k, v) => v + kvp.Value);
            });
        }

        [HandleInBackground]
        public void Handle(CostEstimateLineTagsRemovedMessage message)
        {
            message.Tags.ForEach(kvp =>
            {
                // Tags not held are ignored, so removing an unknown tag never creates a negative
                // entry.
                if (!_tagsDictionary.ContainsKey(kvp.Key))
                    return;

                // Example: held 5, removing 2 leaves 3, which is written back; removing 5 or more
                // gives 0 or less and the tag is dropped.
                var newTagCount = _tagsDictionary[kvp.Key] - kvp.Value;

                if (newTagCount <= 0)
                {
                    _tagsDictionary.TryRemove(kvp.Key, out _);
                }
                else
                {
                    _tagsDictionary[kvp.Key] = newTagCount;
                }
            });
        }
        #endregion ** IHandle Messages **
    }
}
