/*
 * A popup form that shows the source table's rows as a checked list. ShowPopupForm rebuilds the
 * list and checks the rows whose values appear in the comma-separated SelectValue. Reading
 * ResultValue returns the checked items' display texts joined by commas and stores their values as
 * the new SelectValue. The table and member names come from the owner editor at construction and
 * can be replaced through the setters before the next show.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Popup;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 多选下拉窗: the rows of the editor's source table as checked items; the editor's value is
    /// the checked items' display texts, SelectValue their values, each joined by commas.
    /// </summary>
    public class PopupMultiSelectEditForm : PopupBaseForm
    {
        private readonly CheckedListBox list = new CheckedListBox();
        private DataTable sourceTable;
        private string displayMember;
        private string valueMember;
        private string selectValue = "";

        public PopupMultiSelectEditForm(MDBaseMultiSelectEdit ownerEdit)
            : base(ownerEdit)
        {
            list.Dock = DockStyle.Fill;
            list.BorderStyle = BorderStyle.None;
            list.CheckOnClick = true;
            list.IntegralHeight = false;
            Controls.Add(list);
            sourceTable = ownerEdit.SourceTable;
            displayMember = ownerEdit.SourceDisplayField;
            valueMember = ownerEdit.SourcevalueField;
        }

        public void SetSourceTable(DataTable table) { sourceTable = table; }

        public void SetSourceDisplayMember(string member) { displayMember = member; }

        public void SetSourceValueMember(string member) { valueMember = member; }

        /// <summary>选中项的值</summary>
        public string SelectValue
        {
            get { return selectValue; }
        }

        protected override Control EmbeddedControl
        {
            get { return list; }
        }

        protected override Size CalcFormSizeCore()
        {
            // The width matches the owner editor, and the height fits 1 to 10 items plus 4 pixels:
            // 25 items of height 15 give 15*10+4=154, and an empty list still gets room for one
            // item.
            return CalcFormSize(new Size(OwnerEdit.Width, list.ItemHeight * Math.Max(1, Math.Min(10, list.Items.Count)) + 4));
        }

        public override void ShowPopupForm()
        {
            // Empty entries are dropped, so an empty SelectValue checks nothing; values are
            // matched as exact strings, so " 2" does not match "2".
            List<string> values = new List<string>(selectValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            list.Items.Clear();
            if (sourceTable != null)
                foreach (DataRow row in sourceTable.Rows)
                    list.Items.Add(new Item(row, displayMember, valueMember), values.Contains(Item.Text(row, valueMember)));
            base.ShowPopupForm();
        }

        public override object ResultValue
        {
            get
            {
                List<string> texts = new List<string>(), values = new List<string>();
                foreach (Item item in list.CheckedItems)
                {
                    texts.Add(item.ToString());
                    values.Add(item.Value);
                }
                // Reading ResultValue also replaces SelectValue, so SelectValue reflects the last
                // read and not merely the last show.
                selectValue = string.Join(",", values.ToArray());
                return string.Join(",", texts.ToArray());
            }
        }

        private class Item
        {
            private readonly string display;

            public Item(DataRow row, string displayMember, string valueMember)
            {
                display = Text(row, displayMember);
                Value = Text(row, valueMember);
            }

            public string Value { get; private set; }

            public static string Text(DataRow row, string member)
            {
                // A missing or unknown member name falls back to the first column; with no display
                // member, for example, the text comes from column 0.
                return string.IsNullOrEmpty(member) || !row.Table.Columns.Contains(member) ? TConvert.ToString(row[0]) : TConvert.ToString(row[member]);
            }

            public override string ToString()
            {
                return display;
            }
        }
    }
}
