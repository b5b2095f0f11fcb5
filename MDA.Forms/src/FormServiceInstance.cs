/*
 * Creates and displays metadata-driven forms through one shared instance, which Current creates
 * lazily. Every creation path instantiates the define's FormClass and then calls LoadDefine
 * followed by Init; the path that takes an existing entity calls AssignEntity first. The
 * filter-based Show creates a form, runs LoadData (InitDataFilter, then Entity.Open) and only then
 * calls ShowForm. The other overloads either show a ready form with the filter handed to ShowForm,
 * or show a form over a caller-supplied entity without loading any data.
 */
using System.Windows.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    public class FormServiceInstance : IFormService
    {
        #region 单线程实现
        /// <summary>
        /// Filled on the first read of Current and returned unchanged on every later read.
        /// </summary>
        private static FormServiceInstance current = null;
        public static FormServiceInstance Current
        {
            get
            {
                if (current == null)
                    current = new FormServiceInstance();
                return current;
            }
        }
        #endregion

        #region IFormServie 成员

        public void Show(FormDefine define, object where, TFormStyle style)
        {
            // Create returns null for a null define or one without an entity, and then nothing is
            // loaded or shown; the boolean from LoadData is not checked.
            IBaseMDForm form = Create(define);
            if (form != null)
            {
                LoadData(form, where);
                form.ShowForm(style);
            }
        }

        public void Show(IBaseMDForm form, object where, TFormStyle style)
        {
            // Here the filter goes straight to ShowForm instead of through LoadData.
            if (form != null)
                form.ShowForm(style, where);
        }

        /// <summary>
        /// 创建表示相同实体的界面
        /// </summary>
        /// <param name="define"></param>
        /// <param name="entity"></param>
        /// <param name="style"></param>
        public void Show(FormDefine define, MDEntityClient entity, TFormStyle style)
        {
            IBaseMDForm form = Create(define, entity);
            if (form != null)
                form.ShowForm(style);
        }

        /// <summary>
        /// 根据格式创建界面，并做初始化、加载栏位设置
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <returns></returns>
        public IBaseMDForm Create(FormDefine define, MDEntityClient entity)
        {
            IBaseMDForm form = null;
            if (define != null)
            {
                // A null entity skips this check and reaches AssignEntity as null; otherwise the
                // define's Entity_ID must equal the entity's define ID.
                if (entity != null && define.Entity_ID != entity.Define.ID)
                    throw new MDAException("界面打开错误：界面{0}设置为表现实体{1}，不能用来表现实体{2}", define, define.Entity, entity.Define);
              
                form = define.FormClass.GetInstance() as IBaseMDForm;
                form.AssignEntity(entity);
                form.LoadDefine(define);
                form.Init();          
            }
            return form;
        }

        /// <summary>
        /// 根据格式创建界面，并做初始化、加载栏位设置
        /// </summary>
        /// <param name="define">界面定义</param>
        /// <returns></returns>
        public IBaseMDForm Create(FormDefine define)
        {
            IBaseMDForm form = null;

            if (define != null && define.Entity != null)
            {
                if (define.IsAbstract)
                    throw new MDAException("界面定义【{0}】是抽象对象不能创建具体界面", define );
                
                if (define.Entity.IsAbstract)
                    throw new MDAException("界面【{0}】的实体【{1}】是抽象对象不能创建具体界面", define, define.Entity );
                
                form = define.FormClass.GetInstance() as IBaseMDForm;
                form.LoadDefine(define);
                form.Init();
            }
            return form;
        }

        /// <summary>
        /// 为界面加载数据，打开实体
        /// </summary>
        /// <param name="form"></param>
        /// <param name="where"></param>
        public bool LoadData(IBaseMDForm form, object where)
        {
            form.InitDataFilter(where);
            return form.Entity.Open();
        }
        #endregion
    }
}
