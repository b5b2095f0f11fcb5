/*
 * Static entry point that opens, builds and loads metadata-driven screens. The Show, Create and
 * LoadData overloads resolve a FormDefine by ID or name, pick a display style with GetFormStyle
 * when none is given, and hand off to FormServiceManager.FormService. BuildSeekForm and Build go
 * through BuildFormUseCache instead, which reuses form instances held in MemCacheService under
 * numbered keys and creates a new one only when no cached instance fits the request. The static
 * constructor subscribes to changes of the definition tables. Its handler only sets IsStale, and
 * the next cached build clears every form key before looking one up.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 实体界面服务类
    /// <p>提供实体界面的建立,层叠和调用等服务</p>
    /// </summary>
    public static class FormService
    {

        /// <summary>
        /// Every cache key built here starts with this prefix, so one Scavage call can drop all
        /// cached forms at once.
        /// </summary>
        private const string FormCachePrefix = "IBaseMDForm__";
        /// <summary>
        /// Runs before any member of the class is first used, so the change handlers are registered
        /// before the cache is ever read.
        /// </summary>
        static FormService()
        {
            // A change to any of these definition tables marks the cached forms for removal. The
            // same table list is registered a second time for the Staled reason.
            DBCacheService.AddHandler(new string[] { "mdForm", "mdEntity", "mdTable", "mdPlugin", "mdClass", "mdAtom" }, RemoveCacheHandler, TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new string[] { "mdForm", "mdEntity", "mdTable", "mdPlugin", "mdClass", "mdAtom" }, RemoveCacheHandler, TableCacheChangeActionReason.Staled);
        }

        /// <summary>
        /// 依据界面的定义,获得对应界面的显示样式
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <returns> 界面的显示样式 <see cref="TFormStyle"/> </returns>
        public static TFormStyle GetFormStyle(FormDefine define)
        {
            // && binds tighter than ||, so this reads as IsShowModel or (an active form exists and
            // is modal). Example: a definition with IsShowModel false, opened while a modal dialog
            // is active, still yields Modal. With no active form it yields Curved.
            return (define.IsShowModel || System.Windows.Forms.Form.ActiveForm != null && System.Windows.Forms.Form.ActiveForm.Modal ?
                TFormStyle.Modal : TFormStyle.Curved);
        }


        #region 界面显示的方法族

        /// <summary>
        /// 按界面标识显示界面
        /// </summary>
        /// <param name="formID">界面标识值</param>
        public static void Show(int formID)
        {
            Show(formID, null);
        }

        /// <summary>
        /// 按界面标识及填充数据实体显示界面
        /// </summary>
        /// <param name="formID">界面标识值</param>
        /// <param name="where">待填充数据的实体</param>
        public static void Show(int formID, Object where)
        {
            // Every ID- and name-based overload resolves the definition first and then follows the
            // same path as the FormDefine overloads.
            FormDefine define = FormDefine.GetByID(formID, true);
            Show(define, where);
        }

        /// <summary>
        /// 按界面标识以指定的样式显示界面
        /// </summary>
        /// <param name="formID">界面标识值</param>
        /// <param name="style">样式标识</param>
        public static void Show(int formID, TFormStyle style)
        {
            Show(formID, null, style);
        }

        /// <summary>
        /// 按界面标识以指定的样式在指定的位置显示界面
        /// </summary>
        /// <param name="formID">界面标识值</param>
        /// <param name="where">待填充数据的实体</param>
        /// <param name="style">样式标识</param>
        public static void Show(int formID, Object where, TFormStyle style)
        {
            FormDefine define = FormDefine.GetByID(formID, true);
            Show(define, where, style);
        }

        /// <summary>
        /// 按界面名称显示界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        public static void Show(string formName)
        {
            // The cast binds this call to the Show(string, MDEntityClient) overload, which ends in
            // the same FormServiceManager call with the style from GetFormStyle.
            Show(formName, (MDEntityClient)null);
        }

        /// <summary>
        /// 按界面名称及填充数据实体显示界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        /// <param name="where">待填充数据的实体</param>
        public static void Show(string formName, Object where)
        {
            FormDefine define = FormDefine.GetByName(formName, true);
            Show(define, where);
        }

        /// <summary>
        /// 按界面名称以指定的样式显示界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        /// <param name="style">样式标识</param>
        public static void Show(string formName, TFormStyle style)
        {
            Show(formName, null, style);
        }

        /// <summary>
        /// 按界面名称以指定的样式在指定的位置显示界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        /// <param name="where">待填充数据的实体</param>
        /// <param name="style">样式标识</param>
        public static void Show(string formName, Object where, TFormStyle style)
        {
            FormDefine define = FormDefine.GetByName(formName, true);
            Show(define, where, style);
        }

        /// <summary>
        /// 按界面定义显示界面
        /// </summary>
        /// <param name="define">界面定义</param>
        public static void Show(FormDefine define)
        {
            Show(define, null);
        }

        /// <summary>
        /// 按界面定义及填充数据实体显示界面
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <param name="where">待填充数据的实体</param>
        public static void Show(FormDefine define, Object where)
        {
            // When no style is given, the definition and the currently active form decide between
            // Modal and Curved.
            TFormStyle style = GetFormStyle(define);
            Show(define, where, style);
        }

        /// <summary>
        /// 按界面定义以指定的样式显示界面
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <param name="style">样式标识</param>
        public static void Show(FormDefine define, TFormStyle style)
        {
            Show(define, null, style);
        }

        /// <summary>
        /// 按界面定义以指定的样式在指定的位置显示界面
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <param name="where">待填充数据的实体</param>
        /// <param name="style">样式标识</param>
        public static void Show(FormDefine define, Object where, TFormStyle style)
        {
            // All definition-based Show overloads end here, and the Show path never touches the
            // form cache.
            FormServiceManager.FormService.Show(define, where, style);
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="form">待显示的界面</param>
        public static void Show(IBaseMDForm form)
        {
            Show(form, null);
        }

        /// <summary>
        /// 显示界面，并填入数据
        /// </summary>
        /// <param name="form">待显示的界面</param>
        /// <param name="where">待填入的数据实体</param>
        public static void Show(IBaseMDForm form, Object where)
        {
            // The style comes from the form's own definition, so form must not be null.
            TFormStyle style = GetFormStyle(form.Define);
            Show(form, where, style);
        }

        /// <summary>
        /// 按规定样式显示界面
        /// </summary>
        /// <param name="form">待显示的界面</param>
        /// <param name="style">显示样式</param>
        public static void Show(IBaseMDForm form, TFormStyle style)
        {
            Show(form, null, style);
        }

        /// <summary>
        /// 按规定样式显示界面，并填入数据
        /// </summary>
        /// <param name="form">待显示的界面</param>
        /// <param name="where">待填入的数据实体</param>
        /// <param name="style">显示样式</param>
        public static void Show(IBaseMDForm form, Object where, TFormStyle style)
        {
            FormServiceManager.FormService.Show(form, where, style);
        }
        #endregion 界面显示的方法族

        #region 根据实体显示界面

        /// <summary>
        /// 根据实体，以默认的排列方式显示界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        /// <param name="entity"> 已有数据的实体 </param>
        public static void Show(string formName, MDEntityClient entity)
        {
            // Resolves the definition and style and shows the form in one step. The result is the
            // same as calling Show(define, entity), which binds to the Object overload.
            FormDefine define = FormDefine.GetByName(formName, true);
            TFormStyle style = GetFormStyle(define);
            FormServiceManager.FormService.Show(define, entity, style);
        }
        #endregion 根据实体显示界面


        #region 界面创建的方法族

        /// <summary>
        /// 按界面标识值创建一个界面
        /// <p>
        /// 创建的界面是一个空的实体的界面
        /// </p>
        /// </summary>
        /// <param name="formID">界面的标识值</param>
        /// <returns> 界面实例 <see cref="IBaseMDForm"/> </returns>
        public static IBaseMDForm Create(int formID)
        {
            // Builds an empty-entity form through Create(FormDefine). No cache lookup is involved,
            // so every call goes to the service.
            FormDefine define = FormDefine.GetByID(formID, true);
            return Create(define);
        }

        /// <summary>
        /// 按界面名称创建一个界面
        /// <p>
        /// 创建的界面是一个空的实体的界面
        /// </p>
        /// </summary>
        /// <param name="formName">界面的名称</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/></returns>
        public static IBaseMDForm Create(string formName)
        {
            FormDefine define = FormDefine.GetByName(formName, true);
            return Create(define);
        }

        /// <summary>
        /// 按界面定义创建一个界面
        /// <p>
        /// 创建的界面是一个空的实体的界面
        /// </p>
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/> </returns>
        public static IBaseMDForm Create(FormDefine define)
        {
            return FormServiceManager.FormService.Create(define);
        }

        /// <summary>
        /// 按界面定义及填充数据的实体创建一个界面
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <param name="entity">已经填充了数据的实体</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/> </returns>
        public static IBaseMDForm Create(FormDefine define, MDEntityClient entity)
        {
            // A null entity falls back to the one-argument Create, which gives an empty-entity
            // form. BuildFormUseCache relies on this when it creates a form without an entity.
            if (entity == null)
                return FormServiceManager.FormService.Create(define);
            else
                return FormServiceManager.FormService.Create(define, entity);
        }
        #endregion 界面创建的方法族

        #region 查找界面创建

        /// <summary>
        /// 依据界面名称建立一个选择界面
        /// </summary>
        /// <param name="formName">查找选择界面名称</param>
        /// <returns>可选择界面的实例 <see cref="ISeekForm"/> </returns>
        public static ISeekForm BuildSeekForm(string formName)
        {
            return BuildSeekForm(FormDefine.GetByName(formName, true));
        }

        /// <summary>
        /// 依据界面定义建立一个选择界面
        /// </summary>
        /// <param name="formDefine">可搜索的界面定义</param>
        /// <returns>可选择界面的实例 <see cref="ISeekForm"/></returns>
        public static ISeekForm BuildSeekForm(FormDefine formDefine)
        {
            // Checked before BuildFormUseCache, which reads Form_Name to build the cache keys.
            if (formDefine == null)
                throw new ArgumentNullException("formdDefine");
            // EmptyForm false keeps a cached form's query state. ToShowModel true makes
            // BuildFormUseCache skip any cached instance that is still visible, so a seek form
            // already on screen is not handed out again.
            ISeekForm form = BuildFormUseCache(formDefine, false, true, null) as ISeekForm;
            // The as cast yields null when the built form does not implement ISeekForm. By this
            // point that form is already held in the cache.
            if (form == null)
                throw new MDAException("界面{0} 不是一个可选择的界面", formDefine);
            return form;
        }

        /// <summary>
        /// 依据引用表定义建立一个选择界面
        /// </summary>
        /// <param name="RefTable">引用表定义</param>
        /// <returns>可选择界面之实例 <see cref="ISeekForm"/></returns>
        public static ISeekForm BuildSeekForm(TableDefine RefTable)
        {
            // A null result means the referenced table has no lookup screen assigned, and this is
            // reported as an MDAException rather than returned as null.
            FormDefine define = RefTable.GetSelectForm();
            if (define == null)
                throw new MDAException("引用表{0}没有设置查找选择界面,不能选择", RefTable);
            // Makes the same cache request as the FormDefine overload.
            ISeekForm form = BuildFormUseCache(define, false, true, null) as ISeekForm;
            if (form == null)
                throw new MDAException("界面{0} 不是一个可选择的界面", define);
            return form;
        }
        #endregion 查找界面创建

        #region 创建界面的底层方法
        /// <summary>
        /// 按一定条件建立一个界面
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <param name="EmptyForm">是否为一个空界面</param>
        /// <param name="entity">实体</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/> </returns>
        public static IBaseMDForm Build(FormDefine define, Boolean EmptyForm, MDEntityClient entity)
        {
            // The modal flag is derived from GetFormStyle, so it follows the definition and the
            // active form. Example: IsShowModel false and no active form gives Curved, so
            // ToShowModel is false and a visible cached form may be reused.
            return Build(define, EmptyForm, GetFormStyle(define) == TFormStyle.Modal, entity);
        }

        /// <summary>
        /// 按一定条件建立一个界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        /// <param name="EmptyForm">是否为一个空界面</param>
        /// <param name="entity">实体</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/> </returns>
        public static IBaseMDForm Build(string formName, Boolean EmptyForm, MDEntityClient entity)
        {
            FormDefine define = FormDefine.GetByName(formName, true);
            return Build(define, EmptyForm, GetFormStyle(define) == TFormStyle.Modal, entity);
        }

        /// <summary>
        /// 按一定条件建立一个界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        /// <param name="EmptyForm">是否为一个空界面</param>
        /// <param name="ToShowModel">是否为模态显示</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/></returns>
        public static IBaseMDForm Build(string formName)
        {
            return Build(formName, true, (MDEntityClient)null);
        }

        public static IBaseMDForm Build(string formName, Boolean EmptyForm, Boolean ToShowModel)
        {
            return Build(FormDefine.GetByName(formName, true), EmptyForm, ToShowModel, null);
        }

        /// <summary>
        /// 按一定条件建立一个界面
        /// </summary>
        /// <param name="formName">界面名称</param>
        /// <param name="EmptyForm">是否为一个空界面</param>
        /// <param name="ToShowModel">是否为模态显示</param>
        /// <param name="entity">实体</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/></returns>
        public static IBaseMDForm Build(string formName, Boolean EmptyForm, Boolean ToShowModel, MDEntityClient entity)
        {
            return Build(FormDefine.GetByName(formName, true), EmptyForm, ToShowModel, entity);
        }

        /// <summary>
        /// 按一定条件建立一个界面
        /// </summary>
        /// <param name="formDefine">界面定义</param>
        /// <param name="EmptyForm">是否为一个空界面</param>
        /// <param name="ToShowModel">是否为模态显示</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/></returns>
        public static IBaseMDForm Build(FormDefine formDefine, Boolean EmptyForm, Boolean ToShowModel)
        {
            return Build(formDefine, EmptyForm, ToShowModel, null);
        }

        /// <summary>
        /// 按一定条件建立一个界面
        /// </summary>
        /// <param name="formDefine">界面定义</param>
        /// <param name="EmptyForm">是否为一个空界面</param>
        /// <param name="ToShowModel">是否为模态显示</param>
        /// <param name="entity">实体</param>
        /// <returns>界面实例 <see cref="IBaseMDForm"/></returns>
        public static IBaseMDForm Build(FormDefine formDefine, Boolean EmptyForm, Boolean ToShowModel, MDEntityClient entity)
        {
            // Every Build overload ends in the cached path, unlike Create, which always goes to
            // the service.
            return BuildFormUseCache(formDefine, EmptyForm, ToShowModel, entity);
        }
        #endregion 创建界面的底层方法

        #region 缓存相关的实现方法
        /// <summary>
        /// Flag shared between the table-change handler and BuildFormUseCache. It defers clearing
        /// the cache until the next cached build.
        /// </summary>
        private static bool IsStale = false;
        /// <summary>
        /// The status argument is not examined, so a change to any registered table marks every
        /// cached form stale.
        /// </summary>
        private static void RemoveCacheHandler(TableCacheStatus e)
        {
            IsStale = true;
        }
        /// <summary>
        /// Tries cache slots 0 to 99 for this form name in order. A slot yields null when its
        /// cached form does not fit, and the first slot that is empty or fits is used. Example: if
        /// slot 0 holds a visible form and a modal form is wanted, slot 0 yields null. Slot 1, if
        /// empty, then receives a newly created form under the key
        /// IBaseMDForm__&lt;Form_Name&gt;_1.
        /// </summary>
        private static IBaseMDForm BuildFormUseCache(FormDefine formDefine, bool EmptyForm, bool ToShowModel, MDEntityClient entity)
        {
            IBaseMDForm form;
            for (int i = 0; i < 100; i++)
            {
                form = BuildFormUseCache(formDefine, string.Format("{0}{1}_{2}", FormCachePrefix, formDefine.Form_Name, i), EmptyForm, ToShowModel, entity);
                if (form != null)
                    return form;
            }
            // Reached only when all 100 slots hold forms that do not fit the request.
            throw new MDAException("{0}打开次数太多，请检查", formDefine);
        }
        private static IBaseMDForm BuildFormUseCache(FormDefine formDefine, string CacheKey, bool EmptyForm, bool ToShowModel, MDEntityClient entity)
        {
            // Checked on every slot attempt, so a change reported during the loop clears the cache
            // before the next slot is read.
            if (IsStale)
            {
                MemCacheService.Scavage(true, FormCachePrefix, true);
                // Reset only after the scavenge, so the next attempt does not clear the cache
                // again.
                IsStale = false;
            }
            // Yields null both for a missing key and for a cached object that is not an
            // IBaseMDForm.
            IBaseMDForm form = MemCacheService.GetObject(true, CacheKey) as IBaseMDForm;
            if (form == null)
            {
                // A newly created form is returned without the checks below. It is cached with a
                // lifetime argument of 120 and the NoStorage option.
                form = Create(formDefine, entity);
                MemCacheService.Add(true, CacheKey, form, 120, MemCacheItemOption.NoStorage);
            }
            else
            {
                // A cached form without an entity is not reused, and the null return sends the
                // caller on to the next slot.
                if (form.Entity == null)
                    return null;
                if (entity != null)
                {
                    // Reuse requires the exact instance the cached form already holds. A different
                    // entity instance moves the search to another slot.
                    if (!object.ReferenceEquals(form.Entity, entity))
                        return null;
                }
                // A modal request skips a form that is on screen. A non-modal request may get a
                // visible form back.
                if (ToShowModel && form.AsForm.Visible)
                    return null;
                // For an empty-form request with no entity, the reused form's query and fixed
                // query settings are cleared and its entity is closed, so earlier data and filters
                // are not carried over. With EmptyForm false, the form keeps its current data.
                if (entity == null && EmptyForm)
                {
                    form.Entity.MTable.QryInfo = null;
                    form.Entity.MTable.FixQryInfo = null;
                    form.Entity.Close();
                }
            }
            return form;
        }


        #endregion End 缓存相关的实现方法
        /// <summary>
        /// 按界面实例装载数据
        /// </summary>
        /// <param name="form">待填充数据的界面实例</param>
        /// <returns>装载结果</returns>
        public static bool LoadData(IBaseMDForm form)
        {
            return LoadData(form, null);
        }

        /// <summary>
        /// 按界面实例及实体装载数据
        /// </summary>
        /// <param name="form">待填充数据的界面实例</param>
        /// <param name="where">待填入的数据实体</param>
        /// <returns>装载结果</returns>
        public static bool LoadData(IBaseMDForm form, Object where)
        {
            // Loading is done entirely by the service, and this class only forwards the call.
            return FormServiceManager.FormService.LoadData(form, where);
        }
    }
}
