/*
 * Builds the comma-separated rows the wizard writes for contacts and calendar items. Each method
 * appends quoted fields to one string in a fixed column order. Bare commas stand for columns it
 * leaves empty, so later fields stay in position. Every property read sits in its own try block,
 * and a failure writes empty quoted fields instead, so one missing sub-object does not lose the
 * row. An outer catch returns whatever was built before an unexpected error, and rows end with a
 * trailing comma and no line break.
 */
using System;
using System.Windows.Forms;
using Aspose.Email.Mapi;


namespace QuadeRio
{
    public partial class Wizard : Form
    {
        // Contact code...
        private string AsposeSaveContactToCSV(MapiContact ThisContact)
        {
            // Accumulates the row and is returned as it stands, so even a contact with nothing
            // filled in yields a string of empty quoted and unquoted fields.
            string returner = string.Empty;

            try
            {
                // General
                char dq  = '"';
                char c   = ',';
                // A quote inside a value is doubled (RFC 4180), so quotes and line breaks stay in
                // their quoted field.
                Func<string, string> q = v => (v ?? "").Replace("\"", "\"\"");
                // If NameInfo is null, the reads throw and the catch writes the same five columns
                // as empty quoted fields. A null ThisContact is handled the same way in every
                // group, giving a row of blanks.
                try
                {
                    returner += dq + q(ThisContact.NameInfo.DisplayNamePrefix)  + dq + c;
                    returner += dq + q(ThisContact.NameInfo.GivenName)          + dq + c;
                    returner += dq + q(ThisContact.NameInfo.MiddleName)         + dq + c;
                    returner += dq + q(ThisContact.NameInfo.Surname)            + dq + c;
                    returner += dq + q(ThisContact.NameInfo.Generation)         + dq + c;
                }
                catch
                {
                    // dq.ToString() is needed here: dq + dq + c has no string operand, so it would
                    // add the character codes as numbers instead of joining text.
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                }
                try
                {
                    returner += dq + q(ThisContact.ProfessionalInfo.CompanyName) + dq + c;
                    returner += dq + q(ThisContact.ProfessionalInfo.DepartmentName) + dq + c;
                    returner += dq + q(ThisContact.ProfessionalInfo.Title)      + dq + c;
                }
                catch
                {
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                }
                try { returner += dq + q(ThisContact.PhysicalAddresses.WorkAddress.Street)         + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    // Two unquoted empty columns follow the work street, keeping the city in its
                    // layout position.
                    returner += c;
                    returner += c;
                try
                {
                    returner += dq + q(ThisContact.PhysicalAddresses.WorkAddress.City)           + dq + c;
                    returner += dq + q(ThisContact.PhysicalAddresses.WorkAddress.StateOrProvince) + dq + c;
                    returner += dq + q(ThisContact.PhysicalAddresses.WorkAddress.PostalCode)     + dq + c;
                    returner += dq + q(ThisContact.PhysicalAddresses.WorkAddress.Country)        + dq + c;
                }
                catch
                {
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                }
                try { returner += dq + q(ThisContact.PhysicalAddresses.HomeAddress.Street)          + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    // The same two empty columns follow the home street.
                    returner += c;
                    returner += c;
                try
                {
                    returner += dq + q(ThisContact.PhysicalAddresses.HomeAddress.City)            + dq + c;
                    returner += dq + q(ThisContact.PhysicalAddresses.HomeAddress.StateOrProvince)  + dq + c;
                    returner += dq + q(ThisContact.PhysicalAddresses.HomeAddress.PostalCode)      + dq + c;
                    returner += dq + q(ThisContact.PhysicalAddresses.HomeAddress.Country)         + dq + c;
                }
                catch
                {
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                    returner += dq.ToString() + dq + c;
                }
                    // Eight empty columns pad the gap before the business fax.
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                // If ElectronicAddresses or BusinessFax is null, only the fax column is written
                // empty; the business telephone has its own read.
                try { returner += dq + q(ThisContact.ElectronicAddresses.BusinessFax.FaxNumber)     + dq + c; } catch { returner += dq.ToString() + dq + c; }
                try { returner += dq + q(ThisContact.Telephones.BusinessTelephoneNumber)            + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                try { returner += dq + q(ThisContact.Telephones.HomeTelephoneNumber)                + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    returner += c;
                    returner += c;
                try { returner += dq + q(ThisContact.Telephones.MobileTelephoneNumber)              + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    // These fixed values are written for every contact and do not depend on
                    // ThisContact.
                    returner += dq + "" + dq + c;
                    returner += dq + ".com" + dq + c;
                    returner += c;
                    returner += c;
                    returner += dq + ".com" + dq + c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                try { returner += dq + q(ThisContact.ElectronicAddresses.Email1.EmailAddress)       + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    // A constant written after the first e-mail address, followed by an empty
                    // quoted field.
                    returner += dq + "SMTP" + dq + c;
                    returner += dq + "" + dq + c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                // Starting with dq.ToString() makes the whole expression string concatenation, so
                // Gender is appended as its text form.
                try { returner += dq.ToString() + ThisContact.PersonalInfo.Gender                + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                    returner += c;
                // Notes is the last column, so the row ends with its trailing comma.
                try { returner += dq + q(ThisContact.PersonalInfo.Notes)                            + dq + c; } catch { returner += dq.ToString() + dq + c; }
            }
            catch { }

            // Return the data
            return returner;
        }

        // Calendar code...
        private string AsposeSaveCalendarToCSV(MapiCalendar ThisCalendar)
        {
            // Columns are always written in this order: subject, start, end, all-day, reminder
            // flag, reminder parameter, two empty columns, billing, category, location, mileage.
            string returner = string.Empty;

            try
            {
                char dq = '"';
                char c  = ',';
                Func<string, string> q = v => (v ?? "").Replace("\"", "\"\"");
                try { returner += dq + q(ThisCalendar.Subject)                 + dq + c; } catch { returner += dq.ToString() + dq + c; }
                // Convert.ToDateTime followed by ToString formats the date with the current
                // culture's default pattern, so the text differs with machine settings.
                try { DateTime d = Convert.ToDateTime(ThisCalendar.StartDate);
                    returner += dq + d.ToString() + dq + c; } catch { returner += dq.ToString() + dq + c; }
                // The end date uses the same conversion, and a failure leaves only this column
                // empty.
                try { DateTime d = Convert.ToDateTime(ThisCalendar.EndDate);
                    returner += dq + d.ToString() + dq + c; } catch { returner += dq.ToString() + dq + c; }
                // bool.ToString writes True or False.
                try { bool b = ThisCalendar.IsAllDay;
                    returner += dq + b.ToString() + dq + c; } catch { returner += dq.ToString() + dq + c; }
                // The reminder flag becomes Y when set and N otherwise.
                try { if (ThisCalendar.ReminderSet == true) { returner += dq + "Y" + dq + c; }
                                                       else { returner += dq + "N" + dq + c; } } catch { returner += dq.ToString() + dq + c; }
                try { string pwd = ThisCalendar.ReminderFileParameter; returner += dq + q(pwd) + dq + c; } catch { returner += dq.ToString() + dq + c; }
                    returner += c;
                    returner += c;
                try { string tmp = ThisCalendar.Billing;               returner += dq + q(tmp) + dq + c; } catch { returner += dq.ToString() + dq + c; }
                // Only the first category is written. A null or empty array throws here, and the
                // catch writes an empty field.
                try { string[] tmp = ThisCalendar.Categories; returner += dq + q(tmp[0]) + dq + c; } catch { returner += dq.ToString() + dq + c; }
                try { string tmp = ThisCalendar.Location;              returner += dq + q(tmp) + dq + c; } catch { returner += dq.ToString() + dq + c; }
                // Mileage is the last column, so the row ends with its trailing comma.
                try { string tmp = ThisCalendar.Mileage;               returner += dq + q(tmp) + dq + c; } catch { returner += dq.ToString() + dq + c; }
            }
            catch { }

            // Return the data
            return returner;
        }
    }
}
