using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.Matrix;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.GetsDeleted
{
    /// <summary>
    /// Queue a message to each of the client browser windows to indicate that a matrices have been deleted,
    /// so if any of those browser windows are showing the details of the deleted matrix then it
    /// needs to close. Also notify of any tag changes resulting in the matrix's removal.
    /// </summary>
    public class QueueMessageToClients: EventHandlerBase, IHandle<MatrixesDeleted>
    {
        /// <summary>
        /// Supplies the tag counts for the matrices' cost estimates; only the returned key and
        /// count pairs are used here.
        /// </summary>
        private readonly ITagsExtractorDomainService _tagsExtractorDomainService;

        /// <summary>
        /// Set once the tags message is queued, so later facts in the same handler instance add to
        /// the queued message instead of queuing another.
        /// </summary>
        private bool                      _removedTagsMessageQueued;
        /// <summary>
        /// Handed to the queued message by reference, so counts merged in after queuing are seen by
        /// that message as long as it keeps the reference.
        /// </summary>
        private readonly Dictionary<string, int> _removedTagsDictionary = new Dictionary<string, int>();

        public QueueMessageToClients(IUnitOfWork unitOfWork, ITagsExtractorDomainService tagsExtractorDomainService)
            : base(unitOfWork)
        {
            _tagsExtractorDomainService = tagsExtractorDomainService;
        }

        public void Handle(MatrixesDeleted fact)
        {
            QueueTagsRemovedMessage(fact);

            UnitOfWork.QueueMessage(new MatricesDeletedMessage(fact.ProjectId, fact.Matrixes.Select(m => m.Id).ToArray()));
        }

        private void QueueTagsRemovedMessage(MatrixesDeleted fact)
        {
            // The message is queued before any counts are added; they are filled in below and by
            // later calls on this instance.
            if (!_removedTagsMessageQueued)
            {
                UnitOfWork.QueueMessage(new CostEstimateLineTagsRemovedMessage(fact.ProjectId)
                                        {
                                            Tags = _removedTagsDictionary
                                        });

                _removedTagsMessageQueued = true;
            }


            // Counts for the same tag from several deleted matrices are summed. For example, two
            // matrices each carrying a tag twice give that tag a count of 4.
            foreach (KeyValuePair<string, int> tags in _tagsExtractorDomainService.GetTags(fact.Matrixes.SelectMany(m => m.MatrixCostEstimateTemplateList.Items).Select(t => t.CostEstimate)))
            {
                if (!_removedTagsDictionary.ContainsKey(tags.Key))
                {
                    _removedTagsDictionary.Add(tags.Key, 0);
                }

                _removedTagsDictionary[tags.Key] += tags.Value;
            }
        }
    }
}
