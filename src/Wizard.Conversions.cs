/*
 * Runs a mailbox export or conversion for a chosen ExportType and then reports the outcome to the
 * user. Each method first calls ReadFolderStructure with the target folder text from
 * destinationTextBox. It then writes the folder and an outcome line through
 * CreateFileForMessage, calls popuplogs, and shows a topmost message box, with an optional second
 * box about the log file. Finally it starts DXString.NotePadFileName for the log file and Explorer
 * on the target folder when each exists. The flag bConversionWording picks the wording at
 * every step. Five export types share ConvertWithStandardSummary, while four methods repeat the
 * sequence inline with small differences.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
        #region Mail OneByOne Conversion
        /// <summary>
        /// Runs the ExportType.Single export into the folder typed in
        /// destinationTextBox, then walks through the shared report sequence:
        /// summary lines, popuplogs, message boxes, and opening the log file and folder.
        /// </summary>
        void ConvertMailFilesToMsg()
        {
            try
            {
                // The conversion runs here, before any reporting. Every later step happens only
                // after this call returns. If it throws, no summary line is written and control
                // jumps to the outer catch.
                ReadFolderStructure(ExportType.Single, null, null, destinationTextBox.Text, "", "", null, null, null);

                string popupText = "";
                // When bConversionWording is true, the completion text starts with
                // DXString.ConversionLog; otherwise it starts with DXString.BackupCreated. The
                // same flag later picks the summary outcome line.
                if (bConversionWording)
                {
                    popupText = DXString.ConversionLog;
                }
                else
                {
                    popupText = DXString.BackupCreated;
                }
                // The folder text is trimmed before it is appended after a single space. For
                // example, a text of "  Out " produces the chosen prefix followed by " Out".
                popupText = popupText + " " + this.destinationTextBox.Text.Trim();

                string categoryPopupText = "";

                // Any exception from building or writing the summary lines is swallowed here. That
                // way a failed summary write never stops the message boxes or the opening of the
                // log and folder.
                try
                {
                    categoryPopupText = DXString.FolderPath + this.destinationTextBox.Text.Trim();
                    // The folder line is written before the outcome line, so the summary always
                    // lists the target path first.
                    WriteToLogFile(categoryPopupText);
                    if (bConversionWording)
                    {
                        WriteToLogFile(DXString.Convertedtoexchangeformat);
                    }
                    else
                    {
                        WriteToLogFile(DXString.Convertedtoexpstate);
                    }
                }
                catch
                {
                }

                // The untrimmed text is kept here and is used only by the Directory.Exists check
                // below. The messages above use the trimmed form instead.
                string exportmsg = destinationTextBox.Text;
                // popuplogs runs before the completion box is shown.
                CounterClose();

                TopMostMessageBox.Show(popupText, strProductName);


                // The second box appears only when bShowFollowUpMessage is true.
                // Inside it, bClientMode decides whether the text is
                // strClientProductName followed by DXString.ConversionLogFileNote, or
                // plain DXString.ConversionLogFile.
                if (bShowFollowUpMessage)
                {
                    if (bClientMode)
                        popupText = strClientProductName + DXString.ConversionLogFileNote;
                    else
                        popupText = DXString.ConversionLogFile;
                    TopMostMessageBox.Show(popupText, strProductName);
                }

                // The path is built by plain string concatenation, so any directory separator must
                // already be part of one of the two pieces.
                string LogFilePath = this.strLogDirectory + DXString.LogFile;
                
                // The log file is opened only if it exists, so a run that wrote no log simply
                // skips this step.
                if (File.Exists(LogFilePath))
                {
                    Process.Start(DXString.NotePadFileName, LogFilePath);
                }

                // This is skipped when the target text does not name an existing directory. Blank
                // text or a path that was never created counts as not existing.
                if (Directory.Exists(exportmsg))
                {
                    Process.Start("explorer.exe", "\"" + exportmsg + "\"");
                }


            }
            catch (Exception ex)
            {
               DialogResult result = MessageBox.Show(ex.Message);
                // popuplogs is also called on failure, so the same log step runs whether the
                // export succeeded or threw.
                CounterClose();
            }
        }
        #endregion

        #region OneFolderPerMailBoxConversion
        /// <summary>
        /// Runs the ExportType.Multiple export with the same report sequence as the Single version.
        /// </summary>
        void ConverttoMSG_OneFolderPerMailBox()
        {
            try
            {
                // lstExtractedAddresses is emptied before the run. Only this method
                // and ConverttoPST clear it; the other paths leave its contents as they were.
                lstExtractedAddresses.Clear();
                ReadFolderStructure(ExportType.Multiple, null, null, destinationTextBox.Text, "", "", null, null, null);

                string popupText = "";
                if (bConversionWording)
                {
                    popupText = DXString.ConversionLog;
                }
                else
                {
                    popupText = DXString.BackupCreated;
                }
                popupText = popupText + " " + this.destinationTextBox.Text.Trim();

                string categoryPopupText = "";
                try
                {
                    categoryPopupText = DXString.FolderPath + this.destinationTextBox.Text.Trim();
                    WriteToLogFile(categoryPopupText);
                    if (bConversionWording)
                        WriteToLogFile(DXString.Convertedtoexchangeformat);
                    else
                        WriteToLogFile(DXString.Convertedtoexpstate);
                }
                catch
                {
                }

                // The raw, untrimmed text is kept for the existence check before opening the
                // folder.
                string exporMsg = destinationTextBox.Text;
                CounterClose();

                DialogResult result = TopMostMessageBox.Show(popupText, strProductName);

                // The same two flags control the optional log-file box as in the other paths.
                if (bShowFollowUpMessage)
                {
                    if (bClientMode)
                        popupText = strClientProductName + DXString.ConversionLogFileNote;
                    else
                        popupText = DXString.ConversionLogFile;
                    TopMostMessageBox.Show(popupText, strProductName);
                }

                string LogFilePath = this.strLogDirectory + DXString.LogFile;
                
                if (File.Exists(LogFilePath))
                    Process.Start(DXString.NotePadFileName, LogFilePath);

                if (Directory.Exists(exporMsg))
                    Process.Start("explorer.exe", "\"" + exporMsg + "\"");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                CounterClose();
            }
        }

        #endregion

        #region MailToPDF
	 /// <summary>
	 /// The PDF path differs from the others in several ways. The completion text has no folder
	 /// appended. No DXString.FolderPath line is written to the summary. Success records
	 /// DXString.ToPdf. The optional second box always shows DXString.ConversionLogFilePdf,
	 /// whatever bClientMode holds.
	 /// </summary>
	 void ConvertMailToPDF()
        {
            try
            {
                ReadFolderStructure(ExportType.Pdf, null, null, destinationTextBox.Text, "", "", null, null, null);

                string popupText = "";
                if (bConversionWording)
                {
                    popupText = DXString.ConversionLog;
                } else
                {
                    popupText = DXString.BackupCreated;
                }

                try
                {
                    // Only the outcome line is written here, chosen by
                    // bConversionWording.
                    if (bConversionWording)
                        WriteToLogFile(DXString.ToPdf);
                    else
                        WriteToLogFile(DXString.Convertedtoexpstate);
                }
                catch
                {
                }

                string exportmsg = destinationTextBox.Text;
                CounterClose();

                DialogResult result = TopMostMessageBox.Show(popupText, strProductName);


                // This is gated by bShowFollowUpMessage alone; there is no nested
                // flag check as in the other paths.
                if (bShowFollowUpMessage)
                {
                    popupText = DXString.ConversionLogFilePdf;
                    TopMostMessageBox.Show(popupText, strProductName);
                }

                string LogFilePath = this.strLogDirectory + DXString.LogFile;

                if (File.Exists(LogFilePath))
                    Process.Start(DXString.NotePadFileName, LogFilePath);

                if (Directory.Exists(exportmsg))
                    Process.Start("explorer.exe", "\"" + exportmsg + "\"");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                CounterClose();
            }
        }
        #endregion       

        #region MSGToPST

        /// <summary>
        /// Runs ExportType.MsgToPst after clearing lstExtractedAddresses. On success it
        /// records DXString.Convertedtopst instead of the exchange-format line.
        /// </summary>
        void ConverttoPST()
        {
            try
            {
                lstExtractedAddresses.Clear();
                ReadFolderStructure(ExportType.MsgToPst, null, null, destinationTextBox.Text, "", "", null, null, null);

                string popupText = "";

                if (bConversionWording)
                {
                    popupText = DXString.ConversionLog;
                }
                else
                {
                    popupText = DXString.BackupCreated;
                }

                popupText = popupText + " " + this.destinationTextBox.Text.Trim();

                string categoryPopupText = "";
                try
                {
                    categoryPopupText = DXString.FolderPath + this.destinationTextBox.Text.Trim();
                    WriteToLogFile(categoryPopupText);
                    // The wording follows the same flag as the popup text, so the summary and the
                    // first box always agree on success or failure wording.
                    if (bConversionWording)
                        WriteToLogFile(DXString.Convertedtopst);
                    else
                        WriteToLogFile(DXString.Convertedtoexpstate);
                }
                catch
                {
                }

                string exportmsg = destinationTextBox.Text;
                CounterClose();

                DialogResult result = TopMostMessageBox.Show(popupText, strProductName);

                if (bShowFollowUpMessage)
                {
                    if (bClientMode)
                        popupText = strClientProductName + DXString.ConversionLogFileNote;
                    else
                        popupText = DXString.ConversionLogFile;
                    TopMostMessageBox.Show(popupText, strProductName);
                }

                // The log path is rebuilt inline both for the existence test and for the launch,
                // using the same concatenation as the other methods.
                if (File.Exists(strLogDirectory + DXString.LogFile))
                    Process.Start(DXString.NotePadFileName, strLogDirectory + DXString.LogFile);
                
                if (Directory.Exists(exportmsg))
                    Process.Start("explorer.exe", "\"" + exportmsg + "\"");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                CounterClose();
            }
        }
        #endregion

        #region PSTtoMSG
        /// <summary>
        /// ExportType.PstToMsg and the four wrappers below all delegate to
        /// ConvertWithStandardSummary. Their reporting is therefore identical apart from the
        /// ExportType passed in.
        /// </summary>
        void ConverttoMSGPST()
        {
            ConvertWithStandardSummary(ExportType.PstToMsg);
        }
        #endregion

        #region Convert to NSF

        void ConverttoNSF()
        {
            ConvertWithStandardSummary(ExportType.Nsf);
        }
        #endregion

        #region Convert to EML

        void ConverttoEML()
        {
            ConvertWithStandardSummary(ExportType.Eml);
        }
        #endregion

        #region Convert to MBOX

        void ConverttoMBOX()
        {
            ConvertWithStandardSummary(ExportType.Mbox);
        }
        #endregion

        #region Convert to HTML

        void ConverttoHTML()
        {
            ConvertWithStandardSummary(ExportType.Html);
        }
        #endregion

        #region Standard conversion summary

        /// <summary>
        /// The shared version of the report sequence. Unlike the Multiple and MsgToPst paths, it
        /// does not clear lstExtractedAddresses before running.
        /// </summary>
        void ConvertWithStandardSummary(ExportType exportType)
        {
            try
            {
                ReadFolderStructure(exportType, null, null, destinationTextBox.Text, "", "", null, null, null);

                string popupText = "";
                if (bConversionWording)
                {
                    popupText = DXString.ConversionLog;
                }
                else
                {
                    popupText = DXString.BackupCreated;
                }
                popupText = popupText + " " + destinationTextBox.Text.Trim();

                string categoryPopupText = "";
                try
                {
                    categoryPopupText = DXString.FolderPath + destinationTextBox.Text.Trim();
                    WriteToLogFile(categoryPopupText);
                    // Every caller of this method records DXString.Convertedtoexchangeformat on
                    // success, whichever ExportType was used.
                    if (bConversionWording)
                        WriteToLogFile(DXString.Convertedtoexchangeformat);
                    else
                        WriteToLogFile(DXString.Convertedtoexpstate);
                }
                catch
                {
                }

                string exportmsg = destinationTextBox.Text;
                CounterClose();

                DialogResult result = TopMostMessageBox.Show(popupText, strProductName);

                if (bShowFollowUpMessage)
                {
                    if (bClientMode)
                        popupText = strClientProductName + DXString.ConversionLogFileNote;
                    else
                        popupText = DXString.ConversionLogFile;
                    TopMostMessageBox.Show(popupText, strProductName);
                }

                string LogFilePath = strLogDirectory + DXString.LogFile;

                if (File.Exists(LogFilePath))
                    Process.Start(DXString.NotePadFileName, LogFilePath);

                // Uses the untrimmed text captured above, matching the other methods.
                if (Directory.Exists(exportmsg))
                    Process.Start("explorer.exe", "\"" + exportmsg + "\"");
            }
            catch (Exception ex)
            {
                // The message box shows only the exception message, with no stack trace. popuplogs
                // follows so the log step still runs after a failure.
                MessageBox.Show(ex.Message);
                CounterClose();
            }
        }
        #endregion
    }
}
