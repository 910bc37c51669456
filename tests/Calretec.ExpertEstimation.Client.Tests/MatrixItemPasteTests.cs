/*
 * Tests the matrix item paste conflict resolution for the case where the user's settings pick
 * create-or-merge and hide the decisions window. The settings and the conflict query service are
 * Castle proxies; the service records the request it is given and reports a location clash for one
 * pasted item and an equivalent match for another. The processor is built around the real conflict
 * extractor and result aggregator, and the test checks which items come out and with what
 * conflict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    public class MatrixItemPasteTests
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// Wraps the answer function in a proxy, so a test only writes what an interface call
        /// returns.
        /// </summary>
        private static T Proxy<T>(Func<IInvocation, object> answer) where T : class =>
            Generator.CreateInterfaceProxyWithoutTarget<T>(new Answers(answer));

        /// <summary>
        /// Matrix item paste with the option "Create new/merge existing" and no decisions window:
        /// a free item is added, an item whose location is taken is merged, and an item the matrix
        /// already holds unchanged is not pasted again.
        /// </summary>
        [Fact]
        public void CreateOrMergePastesFreeAndClashingItemsButNotEquivalentOnes()
        {
            var options = new OptionsModel();
            // With the window hidden, the stored paste option is what settles each conflict.
            options.ConflictResolutionOptions.DontShowModal = true;
            options.ConflictResolutionOptions.PasteMatrixItemsOption = PasteMatrixItemOptions.CreateMerge;
            // The answer ignores the call, so every settings operation returns the same options
            // object.
            var settings = Proxy<IUserSettingsProvider>(_ => options);

            // The three items sit at different positions, so they clash only where the service
            // says so.
            var free = new MatrixItemClipboardModel { Name = "A", Vertical = 1, Horizontal = 1 };
            var taken = new MatrixItemClipboardModel { Name = "B", Vertical = 1, Horizontal = 2 };
            var same = new MatrixItemClipboardModel { Name = "C", Vertical = 2, Horizontal = 1 };
            var matrixId = Guid.NewGuid();
            // Captured inside the answer, so the test can check which matrix the conflicts were
            // asked for.
            GetMatrixItemConflictsRequest asked = null;
            var queries = Proxy<IMatrixItemsQueryService>(i =>
            {
                asked = (GetMatrixItemConflictsRequest)i.Arguments[0];
                return new GetMatrixItemConflictsResponse
                {
                    Conflicts = new List<MatrixItemConflictDto>
                    {
                        new MatrixItemConflictDto { ClipboardModelId = taken.ClipboardModelId, Conflict = MatrixItemConflictType.Location },
                        new MatrixItemConflictDto { ClipboardModelId = same.ClipboardModelId, Conflict = MatrixItemConflictType.Equivalent }
                    }
                };
            });

            // The null arguments are collaborators that this path is not expected to need.
            var processor = new MatrixItemConflictResolutionProcessor(null,
                new MatrixDetailConflictExtractor(queries, new ConflictResolutionDefaultDecisionsResolutionService(settings)),
                new MatrixItemResultAggregator(), null, null, null);

            var results = processor.ResolveAnyConflicts(matrixId, ResolutionScope.Local, new[] { free, taken, same });

            Assert.Equal(matrixId, asked.MatrixId);
            // The equivalent item is expected to be missing from the results, while the free and
            // clashing ones come out in input order with None and Location.
            Assert.Equal(new[] { (free, MatrixItemConflictType.None), (taken, MatrixItemConflictType.Location) },
                results.MatrixItems.Select(r => (r.ClipboardModel, r.Conflict)).ToArray());
        }
    }
}
