namespace QuadeRio
{
    // IMAP target codes of the output list (SelectedSource), matched to Wizard.GmailOption's numeric codes by
    // the message ids both use.
    public enum WizardOptionSelected
    {
        CHilKatOutlook2007IMAP = 18,
        YahooWithIMAP = 20,
        AOLWithIMAP = 21,
        GmailWithCHilKatIMAP = 27,
        OutlookLiveIMAP = 28,
        LotusIMAP = 29,
        zimbraIMAP = 30,
        IceWarpIMAP = 31
    }
}
