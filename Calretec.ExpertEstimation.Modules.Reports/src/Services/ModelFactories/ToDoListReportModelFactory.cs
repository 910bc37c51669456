/*
 * Builds the to-do list report model from a DTO and the chosen options. The header comes from the
 * shared report information factory, and each to-do item is copied field by field into an item
 * model.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.ToDoList;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ToDoList;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public class ToDoListReportModelFactory : IToDoListReportModelFactory,
        IReportModelFactory<ToDoListReportModel, ToDoListReportDto, ToDoListReportOptionsViewModel>
    {
        private readonly IReportInformationModelFactory _reportInformationModelFactory;
        private readonly string _reportName;

        public ToDoListReportModelFactory(
            IReportInformationModelFactory reportInformationModelFactory,
            string reportName)
        {
            _reportInformationModelFactory = reportInformationModelFactory;
            _reportName = reportName;
        }

        /// <summary>
        /// Reads only fields set in the constructor and keeps no state between calls, so one
        /// instance can build models for different DTOs and options.
        /// </summary>
        public ToDoListReportModel BuildModel(ToDoListReportDto reportDto,
            ToDoListReportOptionsViewModel optionsViewModel)
        {
            // The model's Items is never null. When IsNullOrEmpty reports the DTO items as null or
            // empty, the model gets a shared empty array; otherwise it gets one item model per DTO
            // item, in the same order.
            var model = new ToDoListReportModel
            {
                ReportInformation = _reportInformationModelFactory.BuildModel(reportDto.HasProjectWarnings,
                    reportDto.HasProjectErrors,
                    reportDto.ProjectTenderNumber,
                    optionsViewModel.ReportOptionsModel),
                Items = reportDto.Items.IsNullOrEmpty()
                    ? Array.Empty<ToDoListReportItemModel>()
                    : reportDto.Items.Select(td => new ToDoListReportItemModel()
                    {
                        Description = td.Description,
                        Comment = td.Comment,
                        DateEntered = td.DateEntered,
                        Priority = td.Priority,
                        EnteredBy = td.EnteredBy,
                        Responsibility = td.Responsibility,
                        CompletedDate = td.CompletedDate,
                        RequiredBy = td.RequiredBy,
                    }).ToArray()
            };

            return model;
        }
    }
}
