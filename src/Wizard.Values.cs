namespace QuadeRio
{
    public partial class Wizard
    {
        /// <summary>The chosen provider's code; the files name it after their own role.</summary>
        int providerIndex;
        string providerName = string.Empty;
        string serverAlias = string.Empty;
        int port;

        // Unregistered: the full-version options stay hidden.
        bool isFullVersion = false;
        bool editionAllowsOptions = false;

        bool isEditionBuild => ClientMode;
        string editionName => clientName;
    }
}
