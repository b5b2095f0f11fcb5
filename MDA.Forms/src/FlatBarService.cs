/*
 * Collects navigation bar entries in insertion order and skips any entry whose caption has already
 * been added. A caption-keyed dictionary runs alongside the list so that duplicate checks need no
 * scan of the list.
 */
using System.Collections.Generic;


namespace Welroren.MDA.Forms
{
    public class FlatBarService
    {
        private List<FlatBarItem> items;

        /// <summary>
        /// Holds the same entries as items, keyed by caption. It is used only to detect duplicates,
        /// and case-sensitive string comparison applies.
        /// </summary>
        private Dictionary<string, FlatBarItem> innerItems;

        /// <summary>
        /// Returns the live list itself, so entries added through it bypass the caption check in
        /// AddItem.
        /// </summary>
        public List<FlatBarItem> Items
        {
            get
            {
                return items;
            }
        }

        public FlatBarService()
        {
            items = new List<FlatBarItem>();
            innerItems = new Dictionary<string, FlatBarItem>();
        }

        public void AddItem(FlatBarItem item)
        {
            if (item == null) return;
            // The first entry with a given caption wins. A null caption makes ContainsKey throw
            // ArgumentNullException.
            if (innerItems.ContainsKey(item.Caption)) return;

            items.Add(item);
            innerItems.Add(item.Caption, item);
        }
    }

    public class FlatBarItem
    {
        private string caption;
        private int imageIndex;
        private object tag;
        private string hint;

        /// <summary>
        /// Defaults to image index 0 and a null tag.
        /// </summary>
        public FlatBarItem(string caption)
            : this(caption, 0)
        {
        }

        public FlatBarItem(string caption, int imageIndex)
            : this(caption, imageIndex, null)
        {
        }

        public FlatBarItem(string caption, int imageIndex, object tag)
        {
            this.caption = caption;
            // The hint starts equal to the caption until it is set separately.
            this.hint = caption;

            this.imageIndex = imageIndex;
            this.tag = tag;
        }

        public string Caption
        {
            get
            {
                return this.caption;
            }
        }

        public int ImageIndex
        {
            get
            {
                return this.imageIndex;
            }
        }

        public string Hint
        {
            get
            {
                return this.hint;
            }
            set
            {
                this.hint = value;
            }
        }

        public object Tag
        {
            get
            {
                return this.tag;
            }

            set
            {
                this.tag = value;
            }
        }
    }
}
