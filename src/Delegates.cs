using System.Windows.Forms;

namespace QuadeRio
{
    // Callbacks the form hands to Invoke and to its worker threads.
    public delegate void Add(TreeNode treeNodes, string strSource, int iImage, int yImage);
    public delegate void RenameTreeNode(TreeNode treeNodes, string strNodeText, string strFullPath);
    public delegate void InvokeCallback();
    public delegate void EmailRaserStop();
    public delegate void UpdateStatusCallback();
    public delegate void ThreadWorkerQouta();
    public delegate void ThreadWorkerServer();
    public delegate void StartMigrationCallback();
    public delegate void SetTargetPathCallback(string value);
}
