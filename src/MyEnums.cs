namespace QuadeRio
{
    public static class MyEnums
    {
        // Follows "Open Attachements for Further Review" in the review table's caption.
        public const string cnAttachFileForFutherReview = "(listed below)";
    }
}
