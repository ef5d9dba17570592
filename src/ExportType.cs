namespace QuadeRio
{
    // The saving types of ReadFolderStructure that Wizard.Conversions's conversions ask for; passes as the
    // int type number.
    public struct ExportType
    {
        readonly int type;

        ExportType(int type)
        {
            this.type = type;
        }

        public static readonly ExportType MsgToPst = new ExportType(0);
        public static readonly ExportType Single = new ExportType(1);
        public static readonly ExportType Multiple = new ExportType(1);
        public static readonly ExportType PstToMsg = new ExportType(1);
        public static readonly ExportType Eml = new ExportType(2);
        public static readonly ExportType Html = new ExportType(3);
        public static readonly ExportType Mbox = new ExportType(4);
        public static readonly ExportType Pdf = new ExportType(5);
        public static readonly ExportType Nsf = new ExportType(10);

        public static implicit operator int(ExportType exportType) => exportType.type;
    }
}
