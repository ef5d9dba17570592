/*
 * Runs the wizard's conversion step and then reports on it. PerformWork picks one of three
 * ReadFolderStructure calls from the flag and checkbox state, and it creates a Unicode personal
 * storage file first only when cb_RootFolder is unchecked and the first branch
 * is not taken. It then disposes that storage, builds the summary text and the folder to open,
 * calls WriteMessages, shows message boxes and starts Explorer. getAttachmentExtension fills
 * labels supplied by the caller from the language number in languageIndex. The
 * storage field personalStorage supplies the root folder that
 * ReadFolderStructure reads into, so it stays open until that call returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using BrightIdeasSoftware;
using System.Security.Cryptography.X509Certificates;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using Aspose.Email.Storage.Pst;
using System.Net.Mail;
using Aspose.Email;

namespace QuadeRio
{
    #region <<< Wizard >>>

    public partial class Wizard : Form
    {
        #region << Private Methods >>

        private void PerformWork()
        {
            try
            {
                // A failure while creating the file or reading is kept here and thrown after the
                // dispose, so the outer catch shows it instead of the summary and the folder.
                Exception readError = null;
                try
                {
                    // This branch takes priority: when both conditions hold, no storage file is
                    // created and ReadFolderStructure gets a null target folder, whatever the
                    // state of cb_RootFolder.
                    if (bPerSubfolderMode && chkPerSubfolderOutput.Checked)
                    {
                        ReadFolderStructure(0, null, null, "", "", "", null, null, null);
                    }
                    else if (!cb_RootFolder.Checked)
                    {
                        // The path comes from the trimmed text box, and the store's display name
                        // is set from destinationSaveFileDialog.FileName before any folder
                        // is read.
                        personalStorage = PersonalStorage.Create(destinationTextBox.Text.Trim(), FileFormatVersion.Unicode);
                        personalStorage.Store.ChangeDisplayName(destinationSaveFileDialog.FileName);
                        // Folders are read into the new file's root, so the file must be created
                        // before this call.
                        ReadFolderStructure(0, null, personalStorage.RootFolder, "", "", "", null, null, null);
                    }
                    else
                    {
                        ReadFolderStructure(0, null, null, "", "", "", null, null, null);
                    }
                }
                catch (Exception ex)
                {
                    readError = ex;
                }

                try
                {
                    // Disposing closes the storage file even when reading threw, because the catch
                    // above keeps the error until after this step.
                    if (personalStorage != null) personalStorage.Dispose();
                }
                catch
                {
                }
                if (readError != null) throw readError;

                string result;
                // When bConversionWording is set, the summary starts empty;
                // otherwise it gets the saved-to-disk prefix.
                if (bConversionWording) result = "";
                else result = "PST Saved to disk: ";

                // add name of destination file (pst file or exchange folder)
                string dest = destinationTextBox.Text.Trim();
                // The destination is cut to its folder only in the first-branch case with
                // cb_RootFolder unchecked. For C:\out\mail.pst, LastIndexOf
                // gives 6 and Remove(7) leaves C:\out\; a path with no backslash keeps the full
                // trimmed text.
                if (!cb_RootFolder.Checked && bPerSubfolderMode && chkPerSubfolderOutput.Checked)
                {
                    int i = destinationTextBox.Text.LastIndexOf('\\');
                    if (i != -1)
                    {
                        dest = destinationTextBox.Text.Substring(0);
                        dest = dest.Remove(i + 1);
                    }
                }
                result += "\n    " + dest;

                try
                {
                    // The first target joins a character built from a code, a fixed segment and
                    // dest, and the second target depends on bConversionWording.
                    // Any exception from these writes is ignored.
                    string tstPath = (char)67 + @":\temp\exchange.eml" + dest;
                    MessageToDisk(tstPath);
                    if (bConversionWording)
                    {
                        MessageToDisk(@"c:\temp\xchange.eml");
                    }
                    else
                    {
                        MessageToDisk(@"C:\temp\test.eml");
                    }
                }
                catch
                {
                }

                // message for destination file
                string pstDir = string.Empty;
                // When cb_RootFolder is unchecked, only the folder part is
                // kept, as in the C:\out\ example. If there is no backslash, pstDir stays empty
                // and no folder opens; when it is checked, the whole text is treated as a folder.
                if (!cb_RootFolder.Checked)
                {
                    int i = destinationTextBox.Text.LastIndexOf('\\');
                    if (i != -1)
                    {
                        pstDir = destinationTextBox.Text.Substring(0);
                        pstDir = pstDir.Remove(i + 1);
                    }
                }
                else pstDir = destinationTextBox.Text;

                // WriteMessages runs before the summary box and again in the outer catch, so it is
                // reached on both the normal and the failing path.
                CounterClose();
                Wizard.TopMostMessageBox.Show(result, strProductName);

                if (bShowFollowUpMessage)
                {
                    // The second notice appears only when bShowFollowUpMessage is
                    // set, and its text gets the strClientProductName prefix only
                    // when bClientMode is also set.
                    if (bClientMode) result = strClientProductName + "\n\n    has saved converted files in \n\n    " + pstDir;
                    else result = "\n\n    has saved converted files in \n\n    " + pstDir;
                    DialogResult reply = Wizard.TopMostMessageBox.Show(result, strProductName);
                }

                {
                    // The path is strLogDirectory followed by characters built
                    // from numeric codes, and Explorer is started on it only if such a file
                    // exists.
                    string pfeeepathout = strLogDirectory + (char)9 + (char)112 + (char)114 + (char)101 + (char)102 + (char)101 + (char)114 + (char)101 + (char)110 + (char)99 + (char)101 + (char)115 + (char)9 + (char)46 + (char)116 + (char)120 + (char)116;
                    if (File.Exists(pfeeepathout))
                    {
                        System.Diagnostics.Process p = System.Diagnostics.Process.Start("Explorer", pfeeepathout);
                    }
                }

                // open output folder
                if (System.IO.Directory.Exists(pstDir))
                {
                    System.Diagnostics.Process p2 = System.Diagnostics.Process.Start("Explorer", pstDir);
                }
            }
            catch (Exception e)
            {
                // Failures that the inner catches do not absorb end up here with the exception
                // message, for example from creating the file, from the message boxes or from
                // Process.Start.
                DialogResult reply = MessageBox.Show(e.Message);
                CounterClose();
            }
        }

        /// <summary>
        /// Sets the ref labels from the language number in languageIndex. Each
        /// value from 1 to 8 assigns a fixed set, and any other value leaves every argument as it
        /// was passed in. Only value 1 assigns accessOptions; every other case leaves it unchanged.
        /// </summary>
        private void getAttachmentExtension(ref string attExtension, ref string attIcon, ref string contentType, ref string pictureInfo, ref string accessOptions, ref string picFileDir, ref string emlPath)
        {
            // 1->Portugal
            if (languageIndex == 1)
            {
                attExtension = "Fialchete de correio -";
                attIcon = "Icone";
                contentType = "Tipo de contedo";
                pictureInfo = "Informaes de imagem";
                accessOptions = "Opes de acesso";
                picFileDir = "Direo de carregamento de arquivo de imagem";
                emlPath = "Caminho da Web EML";
                return;
            }
            // 2->Espanha
            if (languageIndex == 2)
            {
                attExtension = "El anexo de correo -";
                attIcon = "Icono";
                contentType = "Tipo de contenido";
                pictureInfo = "Informacion La imagen";
                picFileDir = "La imagen de descarga Archivo Direccion";
                emlPath = "EML Web ruta";
                return;
            }
            // 3->Alemanha
            if (languageIndex == 3)
            {
                attExtension = "Email-Anhang -";
                attIcon = "Symbol";
                contentType = "Datei-Typ";
                pictureInfo = "Ladedatei Richtung";
                picFileDir = "Pfad Download";
                emlPath = "Ladedatei Richtung";
                return;
            }
            // 4->França
            if (languageIndex == 4)
            {
                attExtension = "Pieces jointes -";
                attIcon = "Icone";
                contentType = "Type de Contenu";
                pictureInfo = "Informations Image";
                picFileDir = "Tlcharger Fichier Image Direction";
                emlPath = "Eml-File path";
                return;
            }
            // 5->Itlia
            if (languageIndex == 5)
            {
                attExtension = "Allegati email -";
                attIcon = "Iconico";
                contentType = "Tipo di contenuto";
                pictureInfo = "Informazioni Immagine";
                picFileDir = "Pfad Download";
                emlPath = "EML Web Percorso";
                return;
            }
            // 6->Ucrania
            if (languageIndex == 6)
            {
                attExtension = "Eml-";
                attIcon = "Icon";
                contentType = "Type";
                pictureInfo = "Image Info";
                picFileDir = "Pfad Download";
                emlPath = "EML Web Percorso";
                return;
            }
            // 7->Grécia 
            if (languageIndex == 7)
            {
                attExtension = "Email ";
                attIcon = "Icon";
                contentType = "Type";
                pictureInfo = "Image Info";
                picFileDir = "Tlcharger Fichier Image Direction";
                emlPath = "EML Web Path";
                return;
            }
            // 8->Turquia
            if (languageIndex == 8)
            {
                // This is the last case, so it needs no return and falls through to the end of the
                // method.
                attExtension = "E-posta eki -";
                attIcon = "Simge";
                contentType = "Tipi";
                pictureInfo = "Resim Bilgileri";
                picFileDir = "Resim Dosyasn ndirin Yol";
                emlPath = "Eml-Dosyas Yol";
            }
        }
        #endregion << Private Methods >>
    }
    #endregion <<< Wizard >>>
}
