/*
 * Builds a per-message output file by copying a template script from the application's bin folder
 * and splicing one email's data into it: each step finds marker strings and replaces the text
 * between them. Attachments from both the MAPI and MIME views of the message are saved under the
 * message folder's attachments directory. Each one is described as a delimited div block, and the
 * blocks are inserted before the attachment marker. The body, CC, From, To, subject and three
 * delivery-time fields are spliced next, in that order. Each splice has its own try, so a missing
 * marker skips only that step, and the result overwrites the copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Collections.Concurrent;
using Aspose.Email;
using Aspose.Email.Mapi;

namespace QuadeRio {
    public partial class Wizard : System.Windows.Forms.Form {
        /// <summary>
        /// Both message objects must describe the same email: the MAPI one supplies body, subject,
        /// delivery time and inline attachments, the MIME one supplies recipients and regular
        /// attachments. Every saved attachment path must begin with textBoxFP.Text plus one
        /// separator, because the relative link is cut out by length. Any failure in copying,
        /// reading or writing is swallowed, so the caller gets no signal.
        /// </summary>
        private void WriteMessageBodyFile(Aspose.Email.MailMessage cap_MailMessage, Aspose.Email.Mapi.MapiMessage captureMAPIMessage, string messageBodyFN, string emlFolder) {
            try {
                // The template is copied fresh on every call with overwrite, so all markers
                // searched for below are present again even if messageBodyFN was filled before.
                string src = appFolder + "\\bin" + @"\aspnet_client\js_ask_brad_grid_2.js";
                File.Copy(src, messageBodyFN, true);
                byte[] fileByte = File.ReadAllBytes(messageBodyFN);
                // The whole template is edited as one string; every later step rebuilds it with
                // Remove and Insert and relies on the index found just before.
                string sb = Encoding.UTF8.GetString(fileByte);

                try {
                    //Calculation of attachment block
                    string sbattachs = "";
                    // One attachments folder under emlFolder holds the files from both the MAPI
                    // and MIME loops.
                    string attchfp = emlFolder + "\\" + "attachments";
                    // The folder and the leading text of the attachment block exist only when
                    // either view has at least one attachment; the same test later decides whether
                    // the block is inserted.
                    if ((cap_MailMessage.Attachments.Count > 0) || (captureMAPIMessage.Attachments.Count > 0)) {
                        if (!Directory.Exists(attchfp)) { DirectoryInfo di = Directory.CreateDirectory(attchfp); }
                        try {
                            // The list text starts with this prefix before the first div, and a
                            // single closing div is appended once after both loops.
                            string outpprefix = "emlrslt";
                            sbattachs = outpprefix + @"/attachments";
                        } catch { }
                    }

                    foreach (MapiAttachment att in captureMAPIMessage.Attachments) {
                        // Only MAPI attachments whose display name occurs in the HTML body are
                        // listed, for example an image named logo.png referenced in the HTML;
                        // other MAPI attachments are neither saved nor described.
                        if ((captureMAPIMessage.BodyHtml != null) && (att.DisplayName != null) && captureMAPIMessage.BodyHtml.Contains(att.DisplayName)) {
                            try {
                                string cidval = string.Empty;
                                try {
                                    // The content id is read from the ANSI property if present,
                                    // else from the wide one; any read error leaves it empty.
                                    if ((att.Properties.ContainsKey(MapiPropertyTag.PR_ATTACH_CONTENT_ID))
                             || (att.Properties.ContainsKey(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W)))
                                        cidval = att.Properties.ContainsKey(MapiPropertyTag.PR_ATTACH_CONTENT_ID)
                                    ? att.Properties[MapiPropertyTag.PR_ATTACH_CONTENT_ID].GetString()
                                                        : att.Properties[MapiPropertyTag.PR_ATTACH_CONTENT_ID_W].GetString();
                                } catch { }
                                string lfn = string.Empty;
                                // Because the check above requires a non-null DisplayName, the
                                // name falls back from LongFileName to DisplayName.
                                if (att.LongFileName != null)
                                    lfn = att.LongFileName;
                                else if (att.DisplayName != null)
                                    lfn = att.DisplayName;
                                else if (att.FileName != null)
                                    lfn = att.FileName;
                                // AttachmentFilePath throws for names that resolve outside the
                                // folder, and the surrounding catch then skips this attachment.
                                string attfn = AttachmentFilePath(attchfp, lfn);
                                att.Save(attfn);
                                if (File.Exists(attfn)) {
                                    long fi = new FileInfo(attfn).Length;

                                    string attCIDBlock = "<div id=\"raserAttach\">" + "#";

                                    string extType = string.Empty;
                                    // Without a MAPI extension the text after the last dot is
                                    // used, so report.final.pdf gives pdf and a name with no dot
                                    // gives an empty type.
                                    if (att.Extension != null)
                                        extType = att.Extension;
                                    else {
                                        int fenindx = lfn.LastIndexOf(".");
                                        if (fenindx != -1)
                                            extType = lfn.Substring(fenindx + 1);
                                    }

                                    attCIDBlock += "" + "\"" + WebUtility.HtmlEncode(extType) + "\"" + "#";
                                    string fmt = "N0";
                                    // N0 formats with the current culture's group separator, so
                                    // 1234567 bytes becomes 1,234,567 where the comma is the
                                    // separator.
                                    string fs = fi.ToString(fmt);
                                    attCIDBlock += "" + "\"" + fs + "\"" + "#";
                                    // The content id field is written only when one was found, so
                                    // MAPI blocks carry six or five quoted fields; a reader of the
                                    // block must cope with the missing position.
                                    if (cidval.Length > 0) {
                                        attCIDBlock += "" + "\"" + cidval + "\"" + "#";
                                    }
                                    attCIDBlock += "" + "\"" + att.MimeTag.ToString() + "\"" + "#";
                                    attCIDBlock += "" + "\"" + WebUtility.HtmlEncode(lfn) + "\"" + "#";
                                    string relPath = string.Empty;
                                    string fullPath = attfn;
                                    // Cuts the output root plus one separator off the front; with
                                    // root C:\out and file C:\out\m1\attachments\a.pdf this leaves
                                    // m1/attachments/a.pdf after the slash replacement below.
                                    relPath = fullPath.Remove(0, textBoxFP.Text.ToString().Length + 1);
                                    relPath = relPath.Replace("\\", @"/");
                                    attCIDBlock += "" + "\"" + WebUtility.HtmlEncode(relPath) + "\"";

                                    attCIDBlock += "</div>";

                                    sbattachs += attCIDBlock;
                                }
                            } catch { }

                        }
                    }

                    // Every MIME attachment is saved and listed, with no body-reference filter;
                    // its block always has five fields because no content id is written.
                    foreach (Attachment att in cap_MailMessage.Attachments) {
                        try {
                            string attfn = AttachmentFilePath(attchfp, att.Name);
                            att.Save(attfn);
                            if (File.Exists(attfn)) {
                                long fi = new FileInfo(attfn).Length;

                                string attCIDBlock = "<div id=\"raserAttach\">" + "#";

                                string extType = string.Empty;
                                // Same extension rule as above, applied to att.Name: text after
                                // the last dot, or empty.
                                int fenindx = att.Name.LastIndexOf(".");
                                if (fenindx != -1)
                                    extType = att.Name.Substring(fenindx + 1);
                                attCIDBlock += "" + "\"" + WebUtility.HtmlEncode(extType) + "\"" + "#";
                                string fmt = "N0";
                                string fs = fi.ToString(fmt);
                                attCIDBlock += "" + "\"" + fs + "\"" + "#";

                                attCIDBlock += "" + "\"" + att.ContentType.MediaType.ToString() + "\"" + "#";
                                attCIDBlock += "" + "\"" + WebUtility.HtmlEncode(att.Name) + "\"" + "#";
                                string relPath = string.Empty;
                                string fullPath = attfn;
                                relPath = fullPath.Remove(0, textBoxFP.Text.ToString().Length + 1);
                                relPath = relPath.Replace("\\", @"/");
                                attCIDBlock += "" + "\"" + WebUtility.HtmlEncode(relPath) + "\"";

                                attCIDBlock += "</div>";
                                {
                                    sbattachs += attCIDBlock;
                                }
                            }
                        } catch { }
                    }
                    // The block goes immediately before the first <ATTACHS> marker, which stays in
                    // place for the body step; if the marker is absent, Insert at -1 throws and
                    // the whole list is dropped, though the files stay saved.
                    if ((cap_MailMessage.Attachments.Count > 0) || (captureMAPIMessage.Attachments.Count > 0)) {
                        sbattachs += "</div>";
                        string replvarto = "<ATTACHS>";
                        int ix = sb.IndexOf(replvarto, 0);
                        sb = sb.Insert(ix, sbattachs);
                    }
                } catch { }

                try {
                    //top blocks have different insertion varnames, when dealing with HTML versus TEXT as 
                    // output
                    string replvarfrom = string.Empty;
                    string replvarto = string.Empty;
                    // For HTML the span from <BODYRHS> through </BODYRHS> is replaced; otherwise
                    // the span from <ATTACHS> through <BODYLHS> is. Both markers are written back
                    // around the new body.
                    if (captureMAPIMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html) {
                        replvarfrom = "<BODYRHS>";
                        replvarto = "</BODYRHS>";
                    } else {
                        replvarfrom = "<ATTACHS>";
                        replvarto = "<BODYLHS>";
                    }

                    int ix = sb.IndexOf(replvarfrom, 0);
                    // A missing start marker gives -1 here, IndexOf throws, and the body step is
                    // skipped.
                    int iy = sb.IndexOf(replvarto, ix);
                    iy += replvarto.Length;
                    sb = sb.Remove(ix, iy - ix);

                    string bodytext = string.Empty;
                    string act_bodytext = string.Empty;
                    if (captureMAPIMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html)
                        act_bodytext = captureMAPIMessage.BodyHtml;
                    else
                        act_bodytext = captureMAPIMessage.Body;
                    // The two replacements run in order, so the second also rewrites the > added
                    // by the first: <b> becomes <NL>>NL><*<b>>NL>.
                    act_bodytext = act_bodytext.Replace("<", "<NL><*<");
                    act_bodytext = act_bodytext.Replace(">", ">>NL>");
                    bodytext = replvarfrom + "#" + act_bodytext + replvarto;

                    sb = sb.Insert(ix, bodytext);
                } catch { }

                //cc
                try {
                    string cctxt = string.Empty;
                    // With no CC entries nothing is built and the template's empty cc array stays
                    // untouched.
                    if (cap_MailMessage.CC.Count > 0) {
                        cctxt = "\"cc\": [";
                    }
                    for (int i = 0; i < cap_MailMessage.CC.Count; i++) {
                        // Each entry becomes an object with addr, name, correct and type keys;
                        // name comes from the address's User part, and both values are
                        // HTML-encoded rather than JSON-escaped.
                        cctxt += (i > 0) ? ",{" : "{";
                        string mladdr = cap_MailMessage.CC[i].Address;
                        cctxt += "\"" + "addr" + "\"" + ":" + "\"" + WebUtility.HtmlEncode(mladdr) + "\"" + ",";
                        string mlname = cap_MailMessage.CC[i].User;
                        cctxt += "\"" + "name" + "\"" + ":" + "\"" + WebUtility.HtmlEncode(mlname) + "\"" + ",";
                        cctxt += "\"" + "correct" + "\"" + ":" + "\"" + "true" + "\"" + ",";
                        cctxt += "\"" + "type" + "\"" + ":" + "\"" + "EmailEntry" + "\"";
                        cctxt += "}";
                    }
                    if (cap_MailMessage.CC.Count > 0)
                        cctxt += "]";

                    if ((cap_MailMessage.CC.Count > 0) && (cctxt.Length > 0)) {
                        // Matches only the exact no-space form of the empty array; the replacement
                        // text has a space after the colon.
                        string cctoIndict = "\"cc\":[]";
                        int iindx = sb.IndexOf(cctoIndict, 0);
                        sb = sb.Remove(iindx, cctoIndict.Length).Insert(iindx, cctxt);
                    }
                } catch { }

                //from
                try {


                    //replace from body
                    string replvarfrom = "\"from\":[";
                    string replvarto = "]";
                    int ix = sb.IndexOf(replvarfrom, 0);
                    // Removes from the from key through the first closing bracket after it, so the
                    // template's from array must hold no nested bracket.
                    int iy = sb.IndexOf(replvarto, ix);
                    iy += replvarto.Length;
                    sb = sb.Remove(ix, iy - ix);

                    string fromtxt = "\"from\": [";
                    for (int i = 0; i < cap_MailMessage.From.Count; i++) {
                        fromtxt += (i > 0) ? ",{" : "{";
                        string mladdr = cap_MailMessage.From[i].Address;
                        fromtxt += "\"" + "addr" + "\"" + ":" + "\"" + WebUtility.HtmlEncode(mladdr) + "\"" + ",";
                        string mlname = cap_MailMessage.From[i].User;
                        fromtxt += "\"" + "name" + "\"" + ":" + "\"" + WebUtility.HtmlEncode(mlname) + "\"" + ",";
                        fromtxt += "\"" + "correct" + "\"" + ":" + "\"" + "true" + "\"" + ",";
                        fromtxt += "\"" + "type" + "\"" + ":" + "\"" + "EmailEntry" + "\"";
                        fromtxt += "}";
                    }
                    // The array is always rebuilt, even when From is empty, which yields an empty
                    // array.
                    fromtxt += "]";
                    sb = sb.Insert(ix, fromtxt);
                } catch { }

                //to
                try {
                    //replace to body
                    string replvarfrom = "\"to\":[";
                    string replvarto = "\"addressee\"";
                    int ix = sb.IndexOf(replvarfrom, 0);
                    // The removed span ends after the addressee key, so the rebuilt text
                    // re-appends that key to keep what follows it intact.
                    int iy = sb.IndexOf(replvarto, ix);
                    iy += replvarto.Length;
                    sb = sb.Remove(ix, iy - ix);

                    string fromtxt = "\"to\": [";
                    for (int i = 0; i < cap_MailMessage.To.Count; i++) {
                        fromtxt += (i > 0) ? ",{" : "{";
                        string mladdr = cap_MailMessage.To[i].Address;
                        fromtxt += "\"" + "addr" + "\"" + ":" + "\"" + WebUtility.HtmlEncode(mladdr) + "\"" + ",";
                        string mlname = cap_MailMessage.To[i].User;
                        fromtxt += "\"" + "name" + "\"" + ":" + "\"" + WebUtility.HtmlEncode(mlname) + "\"" + ",";
                        fromtxt += "\"" + "correct" + "\"" + ":" + "\"" + "true" + "\"" + ",";
                        fromtxt += "\"" + "type" + "\"" + ":" + "\"" + "EmailEntry" + "\"";
                        fromtxt += "}";
                    }
                    fromtxt += "]," + "\"addressee\"";
                    sb = sb.Insert(ix, fromtxt);
                } catch { }

                //subject
                try {

                    //replace  subject varname
                    string replvarfrom = "\"TextfieldSub";
                    string replvarto = "</a\\u003e\"";
                    int ix = sb.IndexOf(replvarfrom, 0);
                    int iy = sb.IndexOf(replvarto, ix);
                    iy += replvarto.Length;
                    sb = sb.Remove(ix, iy - ix);
                    string bodytext = string.Empty;
                    bodytext = replvarfrom + ":" + WebUtility.HtmlEncode(captureMAPIMessage.Subject) + replvarto;
                    sb = sb.Insert(ix, bodytext);
                } catch { }
                //local date
                try {

                    //replace launchdate varname
                    string replvarfrom = "\"TextfieldLDt";
                    string replvarto = "</a\\u003e\"";
                    int ix = sb.IndexOf(replvarfrom, 0);
                    int iy = sb.IndexOf(replvarto, ix);
                    iy += replvarto.Length;
                    sb = sb.Remove(ix, iy - ix);
                    // Parts are not zero-padded, so month 3, hour 9 and minute 7 appear as 3, 9
                    // and 7.
                    string strdtlocal = captureMAPIMessage.DeliveryTime.Year.ToString()
                         + "-" + captureMAPIMessage.DeliveryTime.Month.ToString()
                       + "-" + captureMAPIMessage.DeliveryTime.Day.ToString()
                       + " " + captureMAPIMessage.DeliveryTime.Hour.ToString()
                    + ":" + captureMAPIMessage.DeliveryTime.Minute.ToString()
                    + ":" + captureMAPIMessage.DeliveryTime.Second.ToString();
                    string bodytext = string.Empty;
                    bodytext = replvarfrom + ":" + strdtlocal + replvarto;
                    sb = sb.Insert(ix, bodytext);
                } catch { }

                //gmt date
                try {
                    //replace gmt varname
                    string replvarfrom = "\"TextfieldGmt";
                    string replvarto = "</a\\u003e\"";
                    int ix = sb.IndexOf(replvarfrom, 0);
                    int iy = sb.IndexOf(replvarto, ix);
                    iy += replvarto.Length;
                    sb = sb.Remove(ix, iy - ix);
                    // ToUniversalTime leaves a Utc-kind value unchanged and treats Local or
                    // Unspecified values as local time.
                    DateTime dtutc = captureMAPIMessage.DeliveryTime.ToUniversalTime();
                    string strdtlocal = dtutc.Year.ToString()
                         + "-" + dtutc.Month.ToString()
                       + "-" + dtutc.Day.ToString()
                       + " " + dtutc.Hour.ToString()
                    + ":" + dtutc.Minute.ToString()
                    + ":" + dtutc.Second.ToString();
                    string bodytext = string.Empty;
                    bodytext = replvarfrom + ":" + strdtlocal + replvarto;
                    sb = sb.Insert(ix, bodytext);
                } catch { }

                //utc date
                try {
                    //replace utc varname
                    string replvarfrom = "\"TextfieldUtc";
                    string replvarto = "</a\\u003e\"";
                    int ix = sb.IndexOf(replvarfrom, 0);
                    int iy = sb.IndexOf(replvarto, ix);
                    iy += replvarto.Length;
                    sb = sb.Remove(ix, iy - ix);
                    // This field receives the same converted value as the GMT field above.
                    DateTime dtutc = captureMAPIMessage.DeliveryTime.ToUniversalTime();
                    string strdtlocal = dtutc.Year.ToString()
                         + "-" + dtutc.Month.ToString()
                       + "-" + dtutc.Day.ToString()
                       + " " + dtutc.Hour.ToString()
                    + ":" + dtutc.Minute.ToString()
                    + ":" + dtutc.Second.ToString();
                    string bodytext = string.Empty;
                    bodytext = replvarfrom + ":" + strdtlocal + replvarto;
                    sb = sb.Insert(ix, bodytext);
                } catch { }

                //html
                if (captureMAPIMessage.BodyType == Aspose.Email.Mapi.BodyContentType.Html) {
                    try {
                        //replace lhs varname
                        string replvarfrom = "<BODYLHS>";
                        string replvarto = "</BODYLHS>";
                        int ix = sb.IndexOf(replvarfrom, 0);
                        int iy = sb.IndexOf(replvarto, ix);
                        iy += replvarto.Length;
                        sb = sb.Remove(ix, iy - ix);
                        string bodytext = replvarfrom + "" + replvarto;
                        sb = sb.Insert(ix, bodytext);
                    } catch { }
                }

                // The edited text replaces the copied template as UTF-8.
                File.WriteAllBytes(messageBodyFN, Encoding.UTF8.GetBytes(sb));

            } catch { }
        }

        /// <summary>
        /// Resolves the folder and the combined path to absolute form and requires the target to
        /// lie strictly inside the folder. A name such as ..\x.txt or a rooted name resolves
        /// outside and throws IOException. An empty name resolves to the folder itself, lacks the
        /// trailing separator and also throws, and a null name makes Path.Combine throw.
        /// </summary>
        private static string AttachmentFilePath(string folder, string name) {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(folder, name));
            if (!target.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Attachment name leads outside the attachments folder.");
            // The returned path is the unresolved folder and name joined with a backslash, not the
            // normalized target, so callers get the same form as their input folder.
            return folder + "\\" + name;
        }
    }
}
