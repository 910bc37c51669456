using System;
using Calretec.ExpertEstimation.Domain.Entities.TodoListAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class TodoListImportExportDomainService : DomainServiceThatWritesAggregates, ITodoListImportExportDomainService, IImportAndExport
    {
        private readonly ITodoListRepository _todoListRepository;

        public TodoListImportExportDomainService(IUnitOfWork unitOfWork, ITodoListRepository todoListRepository) : base(unitOfWork)
        {
            _todoListRepository = todoListRepository;
        }

        public TodoListExportModel Export(Guid projectId)
        {
            var todoList = _todoListRepository.GetForRead(projectId, true);

            return new TodoListExportModel(todoList);
        }

        public void Import(IProjectImportContext importContext)
        {
            if (importContext.ExportModel.TodoList?.Items == null)
            {
                return;
            }

            var todoList = _todoListRepository.GetForWrite(importContext.ProjectId, UnitOfWork);

            // Select is lazy. The ToArray below materializes the items once, so SetItems receives
            // a fixed array, and each field is copied across in constructor order.
            var importedItems = importContext.ExportModel.TodoList.Items.Select(item => new TodoListItem(item.DateEntered, item.Description,
                item.EnteredBy, item.RequiredByDate, item.CompletionDate, item.Responsibility, item.Priority, item.Comment));

            todoList.SetItems(importedItems.ToArray());
        }
    }
}
