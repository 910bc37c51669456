/*
 * Turns a project's encoded to-do text into to-do list items, one per parsed row, with columns 0
 * to 7 read as dates, names, description, responsibility, priority and comment.
 */
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class ToDoMapper : IToDoMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public ToDoMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public TodoListExportModel Map(Model.IToDos voProjectBase)
        {
            try
            {
                // ToArray runs inside the try because Select is lazy; without it, bad rows would
                // fail later, outside the catch.
                return new TodoListExportModel
                {
                    Items = GetToDoItems(voProjectBase).ToArray()
                };
            }
            catch (Exception)
            {
                // Any failure, such as a wrong cell type or a null text cell, is replaced by one
                // generic error, and the original exception is dropped.
                throw new ExpertEstimationException("Could not import To Do List. Please contact support.");
            }
        }

        private IEnumerable<TodoListItemExportModel> GetToDoItems(Model.IToDos voProjectBase)
        {
            var data = _arrayParser(voProjectBase.ToDo).Parse();

            return data.Cast<object[]>().Select(row => new TodoListItemExportModel
            {
                DateEntered = (DateTime)row[0],
                EnteredBy = row[1].ToString(),
                RequiredByDate = (DateTime?)row[2],
                CompletionDate = (DateTime?)row[3],
                Description = row[4].ToString(),
                Responsibility = row[5].ToString(),
                Priority = ((decimal)row[6]).AsInt(),
                Comment = row[7].ToString()
            });
        }
    }
}
