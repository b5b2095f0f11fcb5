/*
 * Declares lookup and relation hooks on an MDField, and QrySeek hands back its found value through
 * an out parameter.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Welroren.MDA.Utils;


namespace Welroren.MDA.Base
{
    //当回调触发事件返回True表示允许进行后续的原始处理下去
    public interface IFieldExtender
    {
        bool Seek(Object sender, MDField field, TBindSource source, DataRow row);
        bool Relation(Object sender, MDField field, DataRow row);
        bool QrySeek(Object sender, MDField field, out Object result);
        bool QuickSeek(Control sender, MDField field, TBindSource source, DataRow row);
        /// <summary>
        /// This method takes no parameters, so implementers keep their own quick-seek state.
        /// </summary>
        void CloseQuickSeek();
    }
}
