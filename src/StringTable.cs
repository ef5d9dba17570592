// The program's hidden string table. Its contents are not part of this source: every accessor
// returns the key in the code's own "$String:N" notation, and Fra.PD266 returns its argument.
namespace QuadeRio
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return "$String:" + id;
        }
    }

    public static class StringPool
    {
        public static class Table
        {
            public static string Get(int id)
            {
                return StringTable.Get(id);
            }
        }
    }

    public static class MailSoftServerResource
    {
        public static class MailServerResource
        {
            public static string GetResource(int id)
            {
                return StringTable.Get(id);
            }
        }
    }

    public static class Language
    {
        public static string language(string key)
        {
            return key;
        }
    }

    public static class Fra
    {
        public static string PD266(string text)
        {
            return text;
        }
    }

    public partial class Wizard
    {
        static byte[] GetBytes(byte[] input, int key)
        {
            return input;
        }
    }
}
