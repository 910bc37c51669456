/*
 * Packages the application's .log files into a zip, either at a chosen path or as the attachment
 * of an unsent email opened in the default mail client. EmailLogsAsync builds the zip in a
 * temporary folder and asks for confirmation above one megabyte. It then writes the message as an
 * .eml file through SmtpClient's pickup directory, strips sender headers and opens the newest .eml
 * with the shell. Failures are logged and shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Calretec.ProductSelector.Core;
using Serilog;

namespace Calretec.ProductSelector.UI.Infrastructure;

public class EmailHelper : IEmailHelper
{
    private const string ProductName = "Product Selector";

    private readonly IMessageBoxService _messageBoxService;

    public EmailHelper(IMessageBoxService messageBoxService)
    {
        _messageBoxService = messageBoxService;
    }

    public async Task EmailLogsAsync()
    {
        try
        {
            var tempFolder = CreateTemporaryFolder();

            var zipFileName = $"ProductSelectorLogs-{DateTime.Now:yyyyMMddTHHmmss}.zip";

            var zipFile = CreateLogsZipFile(tempFolder, zipFileName);

            var smtpClient = new SmtpClient
            {
                DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory,
                PickupDirectoryLocation = tempFolder
            };

            // The stream stays open until the method ends because the attachment reads from it
            // when the message is written.
            using var zipFilesStream = File.OpenRead(zipFile);

            // Cancel on the size warning ends the method without writing a message. Below one
            // megabyte no prompt is shown.
            if (zipFilesStream.Length > Constants.OneMegabyte &&
                _messageBoxService.Show(
                    "The log file contents is greater than 1MB. This may cause your email client to delay the display of the new message.",
                    "Attempting to Email Large Log File Set",
                    MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
            {
                return;
            }

            var message = new MailMessage(
                "unknown@unknown.com",
                "support@vendor.example",
                "Product Selector Logs",
                $"{ProductName} Version {Constants.ProductSelectorVersion}");

            message.Attachments.Add(new Attachment(
                zipFilesStream,
                zipFileName));

            // Marks the written message as a draft, so mail clients that honour this header open
            // it for editing rather than as received mail.
            message.Headers["X-Unsent"] = "1";

            // With the pickup-directory delivery method nothing goes over the network; the message
            // is written as an .eml file into the temporary folder.
            await smtpClient.SendMailAsync(message);

            if (!ShowEmlFileInMailClient(tempFolder))
            {
                _messageBoxService.Show("An error occurred while attempting to email logs.",
                    "Emailing Logs", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        catch (Exception e)
        {
            Log.Error(e, "Error emailing logs");
            _messageBoxService.Show("Error emailing logs:\r\n " + e.Message, "Email Log Files",
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    /// <summary>
    /// Writes the zip straight to the given path, overwriting any file of that name, with no
    /// prompts or error handling.
    /// </summary>
    public void ExportLogs(string fullOutputPath)
    {
        var dir = Path.GetDirectoryName(fullOutputPath);

        var file = Path.GetFileName(fullOutputPath);

        CreateLogsZipFile(dir, file);
    }

    /// <summary>
    /// The folder is the same on every run, so .eml and zip files from earlier runs can remain in
    /// it.
    /// </summary>
    private static string CreateTemporaryFolder()
    {
        var tempFolder = Path.Combine(Path.GetTempPath(), ProductName);

        if (!Directory.Exists(tempFolder))
        {
            Directory.CreateDirectory(tempFolder);
        }

        return tempFolder;
    }

    private static string CreateLogsZipFile(string outputDirectory, string outputFileName)
    {
        var filesToCompress = Directory.GetFiles(SerilogConstants.GetLogDirectory(), "*.log");

        if (!Directory.Exists(outputDirectory))
        {
            Directory.CreateDirectory(outputDirectory);
        }

        var zipFilePath = Path.Combine(outputDirectory, outputFileName);

        using var zipFileStream = new FileStream(zipFilePath, FileMode.Create);
        // Using declarations dispose in reverse order, so the archive is finalised and closed
        // before its file stream.
        using var archive = new ZipArchive(zipFileStream, ZipArchiveMode.Create, false);

        foreach (var file in filesToCompress)
        {
            var zipFile = archive.CreateEntry(Path.GetFileName(file));
            // Log files are opened with read-write sharing so that files still held open for
            // writing can be copied.
            using var inputFileStream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using var zipEntryStream = zipFile.Open();
            inputFileStream.CopyTo(zipEntryStream);
        }

        return zipFilePath;
    }

    private static bool ShowEmlFileInMailClient(string tempDirectory)
    {
        var dirInfo = new DirectoryInfo(tempDirectory);

        var emlFiles = dirInfo.GetFiles("*.eml");

        if (emlFiles.Length == 0)
        {
            Log.Error("No eml files in directory {directory}", dirInfo.FullName);

            return false;
        }

        // The newest file by creation time is taken because the shared folder can hold messages
        // from earlier runs.
        var recentEmlFile = emlFiles.OrderByDescending(item => item.CreationTime)
            .First();

        // On installations where Outlook is the registered client for eml files, Outlook will pick up the message
        // details from File Explorer properties instead of the message itself, so the X-Sender and From attributes
        // need to be removed in this case.
        var lines = new List<string>(File.ReadAllLines(recentEmlFile.FullName));

        lines.RemoveAll(line => Regex.IsMatch(line, @"^(X-Sender|From):.+$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline));

        File.WriteAllLines(recentEmlFile.FullName, lines);

        Process.Start(new ProcessStartInfo
        {
            UseShellExecute = true,
            FileName = recentEmlFile.FullName
        });

        return true;
    }
}
