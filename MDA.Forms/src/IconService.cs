/*
 * Keeps one lazily created TIconList per icon size and serves icons from it by ID. The whole cache
 * is cleared when the "mdIcon" table cache reports a change registered for Initialize, so the next
 * request rebuilds each list.
 */
using System.Collections.Generic;
using System.Drawing;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    public static class IconService
    {
        public static Dictionary<IconSizeCode, TIconList> s_List;

        static IconService()
        {
            s_List = new Dictionary<IconSizeCode, TIconList>();
            DBCacheService.AddHandler("mdIcon", CacheMngr_AfterChanged, TableCacheChangeActionReason.Initialize);
        }

        private static void CacheMngr_AfterChanged(TableCacheStatus e)
        {
            s_List.Clear();
        }

        public static TIconList Get(IconSizeCode Size)
        {
            TIconList result = null;
            // The first request for a size creates its list, and later requests reuse it until the
            // cache is cleared.
            if (!s_List.TryGetValue(Size, out result))
            {
                result = new TIconList(Size);
                s_List.Add(Size, result);
            }
            return result;
        }
        public static TIconList Normal
        {
            get
            {
                return Get(IconSizeCode.Size16x16);
            }
        }

        public static TIconList Large
        {
            get
            {
                return Get(IconSizeCode.Size32x32);
            }
        }
        public static Icon GetIcon(int Icon_ID, IconSizeCode SizeCode)
        {
            TIconList list = Get(SizeCode);
            return list.GetIcon(Icon_ID);
        }
    }
}
