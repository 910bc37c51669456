/*
 * Declares user lookups that return User entities: one by id, several by an id array, or all users
 * with no filter argument.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using Domain.ConversationEntities;
    
    using System;

    public interface IUserQueryDomainService
    {
        User GetUser(Guid userId);

        User[] GetUsers(Guid[] ids);

        User[] GetAllUsers();
    }
}
