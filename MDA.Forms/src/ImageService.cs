/*
 * Loads images stored as binary in the mdImage table, by ID or by name, and caches each lookup in
 * MemCacheService under a key made of CacheNamePrefix plus the ID or name. A lookup is cached even
 * when no image bytes were found, as a NullableImage whose Image is null, so a missing image isn't
 * queried again while the entry lives.
 */
namespace Welroren.MDA.Forms
{
    using Welroren.MDA.Base;
    using Welroren.MDA.Utils;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 图片服务[层次:服务器,公开静态类,表现层,参与反射,服务所有参数引用模式必须通过错误引用(REF),访问系统图片]
    /// </summary>
    public static class ImageService
    {
        /// <summary>
        /// A wrapper that lets "no image" be cached: the cache returns null for a miss, so a bare
        /// null Image could not be told apart from a key that was never cached.
        /// </summary>
        public class NullableImage
        {
            public Image Image;
        }

        private const string CacheNamePrefix = "ImageService__";

        /// <summary>
        /// 通过图片ID获取图片
        /// </summary>
        /// <param name="imageID"></param>
        /// <returns></returns>
        public static Image GetByID(int imageID)
        {
            // For example, ID 42 gives the key ImageService__42.
            string key = string.Format("{0}{1}",CacheNamePrefix, imageID);
            NullableImage ref2 = MemCacheService.GetObject(true, key) as NullableImage;
            if (ref2 == null)
            {
                TWhereInfo info1 = new TWhereInfo();
                info1.AddField("Image_ID", TWhereOperator.Equal, imageID);
                ref2 = BuildImage("Image_ID", info1);
                MemCacheService.Add(true, key, ref2, 10, MemCacheItemOption.None);
            }
            return ref2.Image;
        }

        /// <summary>
        /// 通过图片名称采图片
        /// </summary>
        /// <param name="imageName"></param>
        /// <returns></returns>
        public static Image GetByName(string imageName)
        {
            string key = string.Format("{0}{1}", CacheNamePrefix, imageName);
            NullableImage ref2 = MemCacheService.GetObject(true, key) as NullableImage;
            if (ref2 == null)
            {
                TWhereInfo info1 = new TWhereInfo();
                info1.AddField("Image_Name", TWhereOperator.Equal, imageName);
                info1.OrderBy = new TOrderByInfo();
                // Rows are ordered by App_ID because BuildImage keeps the first row that has
                // bytes, so this order decides which image wins when several rows share a name.
                info1.OrderBy.Add("App_ID", true);
                ref2 = BuildImage("Image_Name", info1);
                MemCacheService.Add(true, key, ref2, 10, MemCacheItemOption.None);
            }
            return ref2.Image;
        }

        /// <summary>
        /// 建筑图像
        /// </summary>
        /// <param name="KeyFieldName"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        private static NullableImage BuildImage(string KeyFieldName, TWhereInfo where)
        {
            System.Data.DataTable dataTable = DataService.GetTable(
                "mdImage", new string[] { KeyFieldName, "ImageBin", "App_ID" },
                where);
            byte[] bytes = null;
            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                // Column index 1 is ImageBin, following the order of the requested column array;
                // the first row with non-null bytes is used.
                bytes = TConvert.ToBinary(row[1]);
                if (bytes != null)
                {
                    break;
                }
            }
            NullableImage img = new NullableImage();
            if (bytes != null)
                img.Image = Image.FromStream(new MemoryStream(bytes));
            return img;
        }

    }
}
