/*
 * Checks that the move-folder privilege's id sits in the folder privilege table and not in the
 * project one.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectList;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    public class PrivilegeTests
    {
        [Fact]
        public void MoveFolderIsAFolderRight()
        {
            var id = typeof(CanMoveFolderPrivilege).GetPrivilegeId();

            Assert.True(Privilege.FolderPrivilegeTypes.ContainsKey(id));
            Assert.False(Privilege.ProjectPrivilegeTypes.ContainsKey(id));
        }
    }
}
