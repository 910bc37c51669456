/*
 * On ManagedDefinesUpdated, registers a callback with the unit of work that asks the managed
 * define values checker to check the spreadsheet values for the project. The callback is
 * registered at most once per handler instance.
 */
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenManagedDefines.GetModified
{
    public class CheckManagedDefineSpreadsheetLinks: EventHandlerBase,
        IHandle<ManagedDefinesUpdated>,
        IHandleFacts
    {
        private readonly IManagedDefineValuesCheckerDomainService _managedDefineValuesCheckerDomainService;
        /// <summary>
        /// Set after the first callback is registered; while it is true, later facts register
        /// nothing.
        /// </summary>
        private bool _isQueued;

        public CheckManagedDefineSpreadsheetLinks(
            IManagedDefineValuesCheckerDomainService managedDefineValuesCheckerDomainService,
            IUnitOfWork unitOfWork
        ) : base(unitOfWork)
        {
            _managedDefineValuesCheckerDomainService = managedDefineValuesCheckerDomainService;
        }
        
        public void Handle(ManagedDefinesUpdated fact)
        {
            if (_isQueued) return;
            
            // The check is not run here but handed to the unit of work as a callback, which
            // captures the ProjectId of the first fact handled.
            UnitOfWork.AddProjectMessageUpdateCallback(
                () =>
                {
                    _managedDefineValuesCheckerDomainService.CheckSpreadsheetValues(fact.ProjectId);
                });

            _isQueued = true;
        }
    }
}
