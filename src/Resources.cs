namespace SyveTra.Properties
{
    public static class Resources
    {
        // Appended to a folder path that has no closing separator.
        public const string AttachmentPath = "\\Attachments";
        public const string LogFileName = "Log.txt";
        public const string cEmailRegax = @"[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,}";
    }
}
