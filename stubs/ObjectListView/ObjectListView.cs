// Stand-in for ObjectListView (BrightIdeasSoftware): a ListView that shows model objects through
// OLVColumn aspects, with the sorting and grouping the program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }

        public object GetValue(object rowObject)
        {
            if (rowObject == null || string.IsNullOrEmpty(AspectName))
                return null;
            var property = rowObject.GetType().GetProperty(AspectName);
            return property != null ? property.GetValue(rowObject, null) : null;
        }
    }

    public class HeaderFormatStyle : Component
    {
    }

    public class CellClickEventArgs : EventArgs
    {
    }

    public class ObjectListView : ListView
    {
        public event EventHandler<CellClickEventArgs> CellClick;

        public ObjectListView()
        {
            FullRowSelect = true;
            HideSelection = false;
            MultiSelect = false;
        }

        public OLVColumn GetColumn(int index)
        {
            return (OLVColumn)Columns[index];
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedIndices.Clear();
                if (value >= 0 && value < Items.Count)
                {
                    Items[value].Selected = true;
                    Items[value].Focused = true;
                }
            }
        }

        public void SetObjects(IEnumerable objects)
        {
            BeginUpdate();
            Items.Clear();
            Groups.Clear();
            foreach (object model in objects)
            {
                var item = new ListViewItem { Tag = model };
                for (int i = 0; i < Columns.Count; i++)
                {
                    string text = Convert.ToString(GetColumn(i).GetValue(model));
                    if (i == 0)
                        item.Text = text;
                    else
                        item.SubItems.Add(text);
                }
                ImageGetterDelegate getter = Columns.Count > 0 ? GetColumn(0).ImageGetter : null;
                object image = getter != null ? getter(model) : null;
                if (image is int)
                    item.ImageIndex = (int)image;
                else if (image is string)
                    item.ImageKey = (string)image;
                Items.Add(item);
            }
            EndUpdate();
        }

        OLVColumn lastSortColumn;

        /// <summary>
        /// Sorts the rows again by the column whose header was clicked last; before any click there
        /// is no sort column and the rows keep their order.
        /// </summary>
        public new void Sort()
        {
            if (lastSortColumn == null)
                return;
            var items = Items.Cast<ListViewItem>().OrderBy(item => Convert.ToString(lastSortColumn.GetValue(item.Tag)), StringComparer.CurrentCultureIgnoreCase).ToList();
            BeginUpdate();
            Items.Clear();
            Items.AddRange(items.ToArray());
            EndUpdate();
        }

        /// <summary>Puts every row into a group named by its value in the given column.</summary>
        public void BuildGroups(OLVColumn column, SortOrder order)
        {
            BeginUpdate();
            Groups.Clear();
            var keys = Items.Cast<ListViewItem>().Select(item => Convert.ToString(column.GetValue(item.Tag))).Distinct();
            keys = order == SortOrder.Descending ? keys.OrderByDescending(k => k) : keys.OrderBy(k => k);
            foreach (string key in keys)
                Groups.Add(new ListViewGroup(key, key));
            foreach (ListViewItem item in Items)
                item.Group = Groups[Convert.ToString(column.GetValue(item.Tag))];
            ShowGroups = true;
            EndUpdate();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            lastSortColumn = GetColumn(e.Column);
            Sort();
            base.OnColumnClick(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (hit.Item != null && CellClick != null)
                CellClick(this, new CellClickEventArgs());
        }
    }
}
