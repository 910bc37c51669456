/*
 * Reports a user column selection within a scope. The id, name and type are stored in getter-only
 * properties, so they cannot change after construction.
 */
using System;

using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.UserColumns
{
    public class UserColumnSelectionChangeClientMessage : ScopedClientMessageBase
    {
        /// <summary>
        /// The id and type are nullable and the name is not checked, so any of the three may be
        /// null. Receivers must handle a selection that carries no column.
        /// </summary>
        public UserColumnSelectionChangeClientMessage(Guid scopeId, Guid? userColumnId, string userColumnName, UserColumnType? userColumnType) : base(scopeId)
        {
            UserColumnId = userColumnId;
            UserColumnName = userColumnName;
            UserColumnType = userColumnType;
        }

        public Guid? UserColumnId { get; }

        public string UserColumnName { get; }
        public UserColumnType? UserColumnType { get; }
    }
}
