/*
 * When server mail settings change, this tells the injected mail sender to update its settings.
 * The unit of work is only handed to the base class.
 */
using Calretec.ExpertEstimation.Domain.Facts.ServerOptions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenServerOptions.ChangeMailSettings
{
    public class UpdateCachedMailSettings : EventHandlerBase, IHandle<ServerMailSettingsChanged>
    {
        private readonly ISendMailMessages _mailSender;

        public UpdateCachedMailSettings(
            IUnitOfWork unitOfWork,
            ISendMailMessages mailSender) : base( unitOfWork )
        {
            _mailSender = mailSender;
        }
        public void Handle( ServerMailSettingsChanged fact )
        {
            // The fact's contents are not passed on, because UpdateSettings takes no arguments.
            _mailSender.UpdateSettings();
        }
    }
}
