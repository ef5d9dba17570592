namespace QuadeRio
{
    /// <summary>Element type of the constructor's sub-folder list; the code stores no members in it.</summary>
    public class FolderInfoClass
    {
    }
}
