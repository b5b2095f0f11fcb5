using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>图标尺寸 (the number is the width and height in pixels)</summary>
    public enum IconSizeCode
    {
        Size16x16 = 16,
        Size32x32 = 32
    }

    /// <summary>
    /// 图标列表: the icons of the icon table (mdIcon) at one size, loaded on first use into an
    /// image list keyed by icon id; icons are found by id or by name.
    /// </summary>
    public class TIconList
    {
        private readonly IconSizeCode sizeCode;
        private ImageList imageList;
        private readonly Dictionary<int, int> indexByID = new Dictionary<int, int>();
        private readonly Dictionary<string, int> indexByName = new Dictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, byte[]> iconBins = new Dictionary<int, byte[]>();

        public TIconList(IconSizeCode sizeCode)
        {
            this.sizeCode = sizeCode;
        }

        public IconSizeCode SizeCode
        {
            get { return sizeCode; }
        }

        public ImageList ImageList
        {
            get
            {
                if (imageList == null)
                    Load();
                return imageList;
            }
        }

        private void Load()
        {
            int size = (int)sizeCode;
            ImageList list = new ImageList();
            list.ColorDepth = ColorDepth.Depth32Bit;
            list.ImageSize = new Size(size, size);
            DataTable table = DataService.GetTable("mdIcon", new string[] { "Icon_ID", "Icon_Name", "ImageBin" }, new TWhereInfo());
            foreach (DataRow row in table.Rows)
            {
                byte[] bin = TConvert.ToBinary(row["ImageBin"]);
                if (bin == null) continue;
                int id = TConvert.ToInt(row["Icon_ID"]);
                Image image = ToImage(bin, size);
                if (image == null) continue;
                iconBins[id] = bin;
                indexByID[id] = list.Images.Count;
                indexByName[TConvert.ToString(row["Icon_Name"])] = list.Images.Count;
                list.Images.Add(id.ToString(), image);
            }
            imageList = list;
        }

        private static Image ToImage(byte[] bin, int size)
        {
            try
            {
                using (Icon icon = new Icon(new MemoryStream(bin), size, size))
                    return icon.ToBitmap();
            }
            catch (System.ArgumentException)
            {
                return ToBitmap(bin, size);
            }
        }

        /// <summary>an image file (PNG, BMP...) kept as an icon, drawn at the list's size; null when the bytes are no image</summary>
        private static Image ToBitmap(byte[] bin, int size)
        {
            try
            {
                using (Image image = Image.FromStream(new MemoryStream(bin)))
                    return new Bitmap(image, size, size);
            }
            catch (System.ArgumentException)
            {
                return null;
            }
        }

        /// <summary>按图标ID取索引, -1 when there is no such icon</summary>
        public int GetIndex(int Icon_ID)
        {
            int index;
            if (ImageList != null && indexByID.TryGetValue(Icon_ID, out index))
                return index;
            return -1;
        }

        /// <summary>按图标名称取索引 (the name may carry its file extension), -1 when there is no such icon</summary>
        public int GetIndex(string Icon_Name)
        {
            int index;
            if (string.IsNullOrEmpty(Icon_Name) || ImageList == null) return -1;
            if (indexByName.TryGetValue(Icon_Name, out index) || indexByName.TryGetValue(Path.GetFileNameWithoutExtension(Icon_Name), out index))
                return index;
            return -1;
        }

        /// <summary>按图标ID取图标, null when there is no such icon</summary>
        public Icon GetIcon(int Icon_ID)
        {
            int index = GetIndex(Icon_ID);
            if (index < 0) return null;
            try
            {
                return new Icon(new MemoryStream(iconBins[Icon_ID]), (int)sizeCode, (int)sizeCode);
            }
            catch (System.ArgumentException)
            {
                return Icon.FromHandle(((Bitmap)ImageList.Images[index]).GetHicon());
            }
        }
    }
}
