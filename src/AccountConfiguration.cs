namespace QuadeRio
{
    public static class AccountConfiguration
    {
        // The same output-list codes under Wizard.ConnectRetryPop's names, matched by the message ids used.
        public enum strAccountMode
        {
            GMAIL_API = 18,
            ICLOUD = 20,
            OUTLOOKCOM = 21,
            HOTMAIL = 27,
            AOL = 28,
            YAHOO = 29,
            GENERIC_IMAP = 30,
            OUTLOOKCOM_API = 31
        }
    }
}
