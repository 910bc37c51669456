/*
 * Asks the user at the console to accept the licence agreement found inside an install zip. Before
 * choosing, the user may open it in Notepad, or in Word when the registry shows Word is installed,
 * as often as they like. The locator pulls the agreement bytes out of the zip, and the prompt loop
 * opens viewers and re-prompts until Agree (true) or Disagree (false). With Word present, the
 * first view that opens without an exception moves Agree and Disagree to the top of the menu.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Calretec.ProductSelector.Core.Engine;
using Serilog;
using Spectre.Console;

namespace Calretec.ProductSelector.Cli.Infrastructure
{
    public sealed class LicenceAgreementProcessor : ILicenceAgreementProcessor
    {
        private readonly ILicenceAgreementLocator _licenceAgreementLocator;
        
        private const string EndUserLicenceAgreement = "End User Licence Agreement";
        private const string IAgreeOption = "I Agree";
        private const string IDisagree = "I Disagree";
        private const string ShowEndUserLicenceAgreementOptionInNotepad = "Show End User Licence Agreement (\"EULA\") in Notepad";
        private const string ShowEndUserLicenceAgreementOptionInWord = "Show End User Licence Agreement (\"EULA\") in Microsoft Word";
        /// <summary>
        /// Menu used when Word is absent: Notepad viewer, Agree, Disagree; ChangeOptionOrder leaves
        /// this order unchanged.
        /// </summary>
        private string[] _userAcceptedChoices = { ShowEndUserLicenceAgreementOptionInNotepad, IAgreeOption, IDisagree };
        /// <summary>
        /// Set by the first viewer that opens without throwing, so the reordering happens at most
        /// once.
        /// </summary>
        private bool _eulaShown = false;
        private readonly bool _isWordInstalled;


        public LicenceAgreementProcessor(ILicenceAgreementLocator licenceAgreementLocator)
        {
            this._licenceAgreementLocator = licenceAgreementLocator;
            // Checked once per instance, and the registry is not read again while prompting.
            this._isWordInstalled = IsWordInstalled();
            if (this._isWordInstalled)
            {
                this._userAcceptedChoices = new[] { ShowEndUserLicenceAgreementOptionInWord, ShowEndUserLicenceAgreementOptionInNotepad, IAgreeOption, IDisagree };
            }
        }

        public Task<bool> ProcessLicenceAgreementAsync(byte[]? zipBytes)
        {
            // No zip means there is nothing to agree to, so the call succeeds without prompting.
            if (zipBytes is null)
            {
                return Task.FromResult(true);
            }
            
            // A zip without an agreement also counts as accepted and is only logged.
            if (!this._licenceAgreementLocator.TryGetLicenceAgreement(zipBytes, out var eulaFileBytes))
            {
                Log.Information("Zip does not contain End User Licence Agreement, will continue.");
                return Task.FromResult(true);
            }
            
            AnsiConsole.WriteLine();
            AnsiConsole.MarkupLine("[green1]The End User Licence Agreement can be open in Notepad or Microsoft Word (If Installed).[/]");
            AnsiConsole.WriteLine();
            // Loops until Agree or Disagree is picked. Viewer choices bring the menu back at once,
            // because the viewer is launched and not waited on.
            while (true)
            {
                var choice = AnsiConsole.Prompt(
                    new SelectionPrompt<string>()
                        .Title("[red1]Do you agree to the Calretec End User Licence Agreement (\"EULA\")?[/]")
                        .AddChoices(this._userAcceptedChoices));

                if (choice == IAgreeOption)
                {
                    return Task.FromResult(true);
                }
                
                if (choice == ShowEndUserLicenceAgreementOptionInNotepad)
                {
                    this.ShowEulaInNotepad(eulaFileBytes);
                    continue;
                }

                if (choice == ShowEndUserLicenceAgreementOptionInWord)
                {
                    this.ShowEulaInWord(eulaFileBytes);
                    continue;
                }

                // Disagree is the only choice left, so it falls through to false.
                return Task.FromResult(false);
            }
        }
        
        /// <summary>
        /// Receives the extracted agreement bytes despite the parameter name. A failure to convert
        /// or launch is logged and swallowed so the menu reappears, and the order changes only if
        /// opening succeeded.
        /// </summary>
        private void ShowEulaInNotepad(byte[] zipBytes)
        {
            try
            {
                ConvertEulaAndShowInNotepad(zipBytes);
                this.ChangeOptionOrder();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Unable to open End User Licence Agreement.");
            }
        }
        
        private void ShowEulaInWord(byte[] zipBytes)
        {
            try
            {
                SaveEulaToTempFileAndOpenInWord(zipBytes);
                this.ChangeOptionOrder();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Unable to open End User Licence Agreement.");
            }
        }
        
        /// <summary>
        /// With Word present, this moves Agree and Disagree ahead of both viewer choices; without
        /// Word the list stays as it was.
        /// </summary>
        private void ChangeOptionOrder()
        {
            if (!this._eulaShown)
            {
                this._eulaShown = true;
                if (this._isWordInstalled) 
                {
                    this._userAcceptedChoices = new[] { IAgreeOption, IDisagree, ShowEndUserLicenceAgreementOptionInWord, ShowEndUserLicenceAgreementOptionInNotepad };
                }
            }
        }
        
        public static bool IsWordInstalled()
        {
            try
            {
                // Word registers the Word.Application ProgID under HKEY_CLASSES_ROOT, so a missing
                // key or any registry error counts as Word being absent.
                using var registryKey = Registry.ClassesRoot.OpenSubKey("Word.Application");
                return registryKey != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SaveEulaToTempFileAndOpenInWord(byte[] eulaRtfAsBytes)
        {
            // Uses a fixed file name in the user's temp folder that is overwritten on each view,
            // and writes the RTF bytes unchanged for Word to render.
            var tempEulaFilePath = Path.Combine(Path.GetTempPath(), "CalretecExpertEstimationEULA.rtf");
            File.WriteAllBytes(tempEulaFilePath, eulaRtfAsBytes);
            System.Diagnostics.Process.Start("winword.exe", tempEulaFilePath);
        }

        public static void ConvertEulaAndShowInNotepad(byte[] eulaRtfAsBytes)
        {
            // Decodes the bytes as UTF-8 RTF and lets the Windows Forms RichTextBox strip the
            // formatting, so Notepad gets plain text.
            var eulaRichTextBox = new System.Windows.Forms.RichTextBox(){ Rtf = Encoding.UTF8.GetString(eulaRtfAsBytes) };
            var eulaText = eulaRichTextBox.Text;
            var tempEulaFilePath = Path.Combine(Path.GetTempPath(), "CalretecExpertEstimationEULA.txt");
            File.WriteAllText(tempEulaFilePath, eulaText);
            System.Diagnostics.Process.Start("notepad.exe", tempEulaFilePath);
        }
    }
}
