using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace QuadeRio.Tests
{
    public class StartTests
    {
        [Fact]
        public void ConstructorFillsBothListsAndRemovesTheExtraPages()
        {
            using (Wizard wizard = new Wizard())
            {
                ObjectListView products = Members.Get<ObjectListView>(wizard, "olvProducts");
                ObjectListView functions = Members.Get<ObjectListView>(wizard, "olvFunctions");
                TabControl tabs = Members.Get<TabControl>(wizard, "tabControlMain");

                Assert.Equal(91, products.Items.Count);
                Assert.Equal(32, functions.Items.Count);
                Assert.Equal("$String:45198", functions.Items[18].Text);
                Assert.Equal("$String:63021", ((ProductItem)functions.Items[31].Tag).Group);
                Assert.Single(products.Groups);
                Assert.Equal(7, tabs.TabPages.Count);
                Assert.DoesNotContain(Members.Get<TabPage>(wizard, "tabPageExtra1"), tabs.TabPages.Cast<TabPage>());
                Assert.Equal("$String:18418", Members.Get<Label>(wizard, "labelTitle").Text);
                Assert.Equal("$String:20535", Members.Get<Label>(wizard, "labelSubTitle2").Text);
                Assert.Equal(3, Members.Get<DataGridView>(wizard, "dataGridViewFields").Columns.Count);
                Assert.False(tabs.TabPages[1].Enabled);
                Assert.False(tabs.TabPages[2].Enabled);
                Assert.True(tabs.TabPages[3].Enabled);
            }
        }
    }
}
