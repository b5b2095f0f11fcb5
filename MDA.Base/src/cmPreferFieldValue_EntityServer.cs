/*
 * An entity server that binds itself in its constructor to the "mymda_PreferFieldValue"
 * definition, so Build skips AssignDefine for it. After each update it refreshes
 * FieldValueHelper.Current, but only on the server side.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class cmPreferFieldValue_EntityServer : MDEntityServer
    {
        public cmPreferFieldValue_EntityServer()
        {
            this.AssignDefine(EntityDefine.GetByName("mymda_PreferFieldValue", true));
        }

        #region Init/UnInit

        protected override void OnInit()
        {
            base.OnInit();
            // The handler is attached in OnInit, so it is active only for instances that have been
            // initialised.
            this.PostUpdated += new EventHandler<EntityUpdateContext>(cmPreferFieldValue_EntityServer_PostUpdated);
        }

        #endregion

        void cmPreferFieldValue_EntityServer_PostUpdated(object sender, EntityUpdateContext e)
        {
            if (AppConst.IsClientSide)
                return;
            // 内部已处理线程同步，不额外处理
            FieldValueHelper.Current.Refresh();
        }

    }
}
