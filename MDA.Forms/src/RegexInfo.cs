/*
 * Supports deferred creation of grid view registrators. A slot in the collection may hold a
 * CreateMDBaseRegistrator placeholder that carries only a view name and a factory delegate. Both
 * indexers check whether they found a placeholder. If so, they call its factory and write the
 * returned registrator into that List slot before returning it.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using DevExpress.XtraGrid.Registrator;

namespace Welroren.MDA.Forms
{
    public class MDInfoCollection : InfoCollection
    {
        public MDInfoCollection()
        {
        }
          
        #region publish from InfoCollection.cs
        public override BaseInfoRegistrator this[int index] {
			get {
                BaseInfoRegistrator info = (BaseInfoRegistrator) List[index];
				// A placeholder is replaced by the registrator its factory builds, and that
				// registrator is returned.
				CreateMDBaseRegistrator fake = info as CreateMDBaseRegistrator;
				if(fake != null)
                    info = CreateRegistrator(index, fake);
				return info;
			}
		}
		public override BaseInfoRegistrator this[string name] {
			get {
                BaseInfoRegistrator info = (BaseInfoRegistrator) Names[name];
				CreateMDBaseRegistrator fake = info as CreateMDBaseRegistrator;
				if(fake != null)
					info = CreateRegistrator(List.IndexOf(info), fake);
				return info;
			}
		}
        private BaseInfoRegistrator CreateRegistrator(int index, CreateMDBaseRegistrator fake)
        {
            BaseInfoRegistrator result = fake.Create();
            List[index] = result;
            return result;
        }
        #endregion 
    }

    #region pulish from CreateInfoCollection.cs
    class CreateMDBaseRegistrator : BaseInfoRegistrator
    {
        public CreateMDBaseRegistrator(CreateMDInfoRegistrator create, string viewName)
        {
            this.create = create;
            this.name = viewName;
        }

        public BaseInfoRegistrator Create()
        {
            return create();
        }

        /// <summary>
        /// A placeholder registers no paint styles.
        /// </summary>
        protected override void RegisterViewPaintStyles()
        {
            // nothing
        }
        /// <summary>
        /// Reports the view name given at construction without calling the factory.
        /// </summary>
        public override string ViewName { get { return name; } }

        CreateMDInfoRegistrator create;
        string name;

    }
    #endregion
}
