using System;
using System.Collections.Generic;
using System.Linq;
using S = Calretec.ExpertEstimation.Server.Properties.Resources;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.ConversationEntities;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.ConnectedClients;
using Calretec.ExpertEstimation.Dtos.ServerOptions;
using Calretec.ExpertEstimation.Dtos.ServerOptions.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Infrastructure;
using Calretec.ExpertEstimation.Server.Features.Bots.ConversationBot;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.Conversation;

namespace Calretec.ExpertEstimation.Server.Features.Conversations
{
    partial class ConversationManager
    {
        private readonly IConnectedClientManager _connectedClientManager;
        private readonly IConversationQueryDomainService _conversationQueryDomainService;
        private readonly IConversationUpdateDomainService _conversationUpdateDomainService;
        private readonly ISendMailMessages _mailSendingService;
        private readonly IUserQueryDomainService _userQueryDomainService;
    }
}
