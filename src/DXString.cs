namespace QuadeRio
{
    // Texts and names of the conversion report (Wizard.Conversions). Wizard.HtmlAndNotesExport and Wizard.ServerCopy run the same
    // report with string-table entries; those entries are used here. The PST and PDF variants have
    // no such twin.
    public static class DXString
    {
        public static string FolderPath => StringTable.Get(20716);
        public static string Convertedtoexchangeformat => StringTable.Get(20755);
        public static string Convertedtoexpstate => StringTable.Get(20810);
        public static string ConversionLog => StringTable.Get(20895);
        public static string BackupCreated => StringTable.Get(20934);
        public static string ConversionLogFileNote => StringTable.Get(21070);
        public static string ConversionLogFile => StringTable.Get(21280);
        public static string LogFile => StringTable.Get(21524);
        public static string NotePadFileName => StringTable.Get(21553);
        public const string Convertedtopst = "Converted to PST.";
        public const string ToPdf = "Converted to PDF.";
        public const string ConversionLogFilePdf = "The conversion log lists the PDF files written.";
    }
}
