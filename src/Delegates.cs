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
    public delegate void cc90d6d2dad48c213f0d8baeecd07863c();
    public delegate void c973464de09a08812d950dcacbb3dd418(string value);
}
