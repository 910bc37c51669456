using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Calretec.ExpertEstimation.Client.Tests.TypeScanningTestsLast", "Calretec.ExpertEstimation.Client.Tests")]

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// Runs the test classes that read every type of the client assembly (the schedule tests of the
    /// ServerFixture collection, the clipboard, shell, ribbon action, views and conflict pages tests) after the others: Mono
    /// marks a type that fails to load there (its WPF members) as failed for the whole process, so
    /// later tests that touch such a type (a screen with a drag-drop manager, the shell) could no
    /// longer create it.
    /// </summary>
    public sealed class TypeScanningTestsLast : ITestCollectionOrderer
    {
        private static readonly string[] Scanning = { nameof(ServerFixture), nameof(ClipboardContextTests), nameof(ShellAndStartRoutineTests), nameof(RibbonActionsTests), nameof(ClientViewsTests), nameof(ConflictResolutionPagesTests) };

        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections) =>
            testCollections.OrderBy(c => Scanning.Any(c.DisplayName.EndsWith)).ThenBy(c => c.DisplayName);
    }
}
