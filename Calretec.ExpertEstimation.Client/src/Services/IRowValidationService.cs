/*
 * Turns raw Excel string rows into typed TRow objects with FluentValidation results, one row at a
 * time or in bulk, and revalidates rows that are already mapped. MapAndValidateMany hands back the
 * mapped rows through an out array.
 */
using FluentValidation.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ImportExport;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.Services;

public interface IRowValidationService<TRow> where TRow : ExcelRow
{
  ValidationResult MapAndValidate(string[] data, out TRow mappedRow);

  IReadOnlyCollection<ValidationResult> MapAndValidateMany(string[][] dataRows, out TRow[] mappedRows);

  IReadOnlyCollection<ValidationResult> ValidateRows(IReadOnlyCollection<TRow> mappedRows);

  void UpdateLookups();
}
