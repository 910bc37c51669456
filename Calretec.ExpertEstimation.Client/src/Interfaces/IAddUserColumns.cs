/*
 * Contract for adding a set of user columns to a view, with an optional scope string.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.Client.Interfaces
{
    public interface IAddUserColumns
    {
        void AddUserColumnsToView(IEnumerable<UserColumnModel> columns, string scope = "");
    }
}
