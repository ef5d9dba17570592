/*
 * Runs the wizard's conversion step and then reports on it. PerformWork picks one of three
 * ReadFolderStructure calls from the flag and checkbox state, and it creates a Unicode personal
 * storage file first only when c02b8d315426f243417147bc91326e8dd is unchecked and the first branch
 * is not taken. It then disposes that storage, builds the summary text and the folder to open,
 * calls WriteMessages, shows message boxes and starts Explorer. getAttachmentExtension fills
 * labels supplied by the caller from the language number in cf295b0e7910a69e83e87b09e53dbd173. The
 * storage field c2e389a63765b71bb706ce405fde6dabf supplies the root folder that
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
                    // state of c02b8d315426f243417147bc91326e8dd.
                    if (ce4570f2bde578fce1b2e67a862dede1a && cc30b6353e3a17c27250bd26c96729676.Checked)
                    {
                        ReadFolderStructure(0, null, null, "", "", "", null, null, null);
                    }
                    else if (!c02b8d315426f243417147bc91326e8dd.Checked)
                    {
                        // The path comes from the trimmed text box, and the store's display name
                        // is set from c52da58294d695818536a3270b28de4eb.FileName before any folder
                        // is read.
                        c2e389a63765b71bb706ce405fde6dabf = PersonalStorage.Create(c8bb38e82e4758936870a1f185aa23ac8.Text.Trim(), FileFormatVersion.Unicode);
                        c2e389a63765b71bb706ce405fde6dabf.Store.ChangeDisplayName(c52da58294d695818536a3270b28de4eb.FileName);
                        // Folders are read into the new file's root, so the file must be created
                        // before this call.
                        ReadFolderStructure(0, null, c2e389a63765b71bb706ce405fde6dabf.RootFolder, "", "", "", null, null, null);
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
                    if (c2e389a63765b71bb706ce405fde6dabf != null) c2e389a63765b71bb706ce405fde6dabf.Dispose();
                }
                catch
                {
                }
                if (readError != null) throw readError;

                string result;
                // When c9324e08134b3a25eee66361d2e13d15f is set, the summary starts empty;
                // otherwise it gets the saved-to-disk prefix.
                if (c9324e08134b3a25eee66361d2e13d15f) result = "";
                else result = "PST Saved to disk: ";

                // add name of destination file (pst file or exchange folder)
                string dest = c8bb38e82e4758936870a1f185aa23ac8.Text.Trim();
                // The destination is cut to its folder only in the first-branch case with
                // c02b8d315426f243417147bc91326e8dd unchecked. For C:\out\mail.pst, LastIndexOf
                // gives 6 and Remove(7) leaves C:\out\; a path with no backslash keeps the full
                // trimmed text.
                if (!c02b8d315426f243417147bc91326e8dd.Checked && ce4570f2bde578fce1b2e67a862dede1a && cc30b6353e3a17c27250bd26c96729676.Checked)
                {
                    int i = c8bb38e82e4758936870a1f185aa23ac8.Text.LastIndexOf('\\');
                    if (i != -1)
                    {
                        dest = c8bb38e82e4758936870a1f185aa23ac8.Text.Substring(0);
                        dest = dest.Remove(i + 1);
                    }
                }
                result += "\n    " + dest;

                try
                {
                    // The first target joins a character built from a code, a fixed segment and
                    // dest, and the second target depends on c9324e08134b3a25eee66361d2e13d15f.
                    // Any exception from these writes is ignored.
                    string tstPath = (char)67 + @":\temp\exchange.eml" + dest;
                    MessageToDisk(tstPath);
                    if (c9324e08134b3a25eee66361d2e13d15f)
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
                // When c02b8d315426f243417147bc91326e8dd is unchecked, only the folder part is
                // kept, as in the C:\out\ example. If there is no backslash, pstDir stays empty
                // and no folder opens; when it is checked, the whole text is treated as a folder.
                if (!c02b8d315426f243417147bc91326e8dd.Checked)
                {
                    int i = c8bb38e82e4758936870a1f185aa23ac8.Text.LastIndexOf('\\');
                    if (i != -1)
                    {
                        pstDir = c8bb38e82e4758936870a1f185aa23ac8.Text.Substring(0);
                        pstDir = pstDir.Remove(i + 1);
                    }
                }
                else pstDir = c8bb38e82e4758936870a1f185aa23ac8.Text;

                // WriteMessages runs before the summary box and again in the outer catch, so it is
                // reached on both the normal and the failing path.
                CounterClose();
                Wizard.TopMostMessageBox.Show(result, cdb4201e4b5f8066b5152548c4841d363);

                if (cf00e66d0aab363399505bb1a0b4664f9)
                {
                    // The second notice appears only when cf00e66d0aab363399505bb1a0b4664f9 is
                    // set, and its text gets the ca839a69f7cf3da3559747d7a977faf89 prefix only
                    // when ce72c6ebc6d26bfc97c9b34c36be03481 is also set.
                    if (ce72c6ebc6d26bfc97c9b34c36be03481) result = ca839a69f7cf3da3559747d7a977faf89 + "\n\n    has saved converted files in \n\n    " + pstDir;
                    else result = "\n\n    has saved converted files in \n\n    " + pstDir;
                    DialogResult reply = Wizard.TopMostMessageBox.Show(result, cdb4201e4b5f8066b5152548c4841d363);
                }

                {
                    // The path is cdce41fa6748da4ea557b1d785873f156 followed by characters built
                    // from numeric codes, and Explorer is started on it only if such a file
                    // exists.
                    string pfeeepathout = cdce41fa6748da4ea557b1d785873f156 + (char)9 + (char)112 + (char)114 + (char)101 + (char)102 + (char)101 + (char)114 + (char)101 + (char)110 + (char)99 + (char)101 + (char)115 + (char)9 + (char)46 + (char)116 + (char)120 + (char)116;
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
        /// Sets the ref labels from the language number in cf295b0e7910a69e83e87b09e53dbd173. Each
        /// value from 1 to 8 assigns a fixed set, and any other value leaves every argument as it
        /// was passed in. Only value 1 assigns accessOptions; every other case leaves it unchanged.
        /// </summary>
        private void getAttachmentExtension(ref string attExtension, ref string attIcon, ref string contentType, ref string pictureInfo, ref string accessOptions, ref string picFileDir, ref string emlPath)
        {
            // 1->Portugal
            if (cf295b0e7910a69e83e87b09e53dbd173 == 1)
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
            if (cf295b0e7910a69e83e87b09e53dbd173 == 2)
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
            if (cf295b0e7910a69e83e87b09e53dbd173 == 3)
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
            if (cf295b0e7910a69e83e87b09e53dbd173 == 4)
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
            if (cf295b0e7910a69e83e87b09e53dbd173 == 5)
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
            if (cf295b0e7910a69e83e87b09e53dbd173 == 6)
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
            if (cf295b0e7910a69e83e87b09e53dbd173 == 7)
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
            if (cf295b0e7910a69e83e87b09e53dbd173 == 8)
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
