/*
 * Start and stop of a copy to a server target (output codes 18 to 31): cmdSearch, the button whose
 * caption the copy turns into "Cancel Processing", starts the target check of BackgroundWorker_DoWork
 * on the folders ticked in the tree, and while a copy runs it stops it as the convert button does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard
    {
        private void cmdSearch_Click(object sender, EventArgs e)
        {
            if (exportBackgroundWorker.IsBusy || (t1 != null && t1.IsAlive))
            {
                bool_StopConversion = true;
                return;
            }
            bool_StopConversion = false;
            List<string> tags = new List<string>();
            ListSelectedPath = GetCheckedNodes(treeView1.Nodes, ref tags);
            ListSelectedTags = tags;
            exportBackgroundWorker.RunWorkerAsync();
        }
    }
}
