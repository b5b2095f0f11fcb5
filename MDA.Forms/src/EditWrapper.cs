/*
 * Wraps one editing control of a form: a wrapper holds the control definition, the owning form, a
 * parent edit and the objects set on it, and derives ID, name, title and bound source from the
 * definition and form. EditWrapperService.Build creates a wrapper, has the definition's control
 * builder build the editor from it, may make that editor's unit the form's current unit, and adds
 * the wrapper to the form's EditWrappers; a second overload registers a named item with no
 * definition. Plugins live in a socket made on demand, are built from the control type's ancestor
 * list and are released on Dispose.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    public class EditWrapper : IEditWrapper ,ISupportPlugin<IEditWrapper>, IExtendAsType, IDisposable
    {
        public EditWrapper() { }
        public EditWrapper(string editName, IBaseMDForm owner)
        {
            this.editName = editName;
            Owner = owner;
        }

        public EditWrapper(ControlDefine define, IBaseMDForm owner, IEditBuild parentEdit)
        {
            Define = define;
            Owner = owner;
            ParentEdit = parentEdit;
        }

        private IEditBuild pEdit = null;
        public IEditBuild ParentEdit
        {
            get { return pEdit; }
            private set { pEdit = value; }
        }

        private ControlDefine define;
        public ControlDefine Define
        {
            get { return define; }
            private set { define = value; }
        }

        private object wrapper = null;
        public object Wrapper
        {
            get { return wrapper; }
            set { wrapper = value; }
        }

        private object editItem = null;
        public object EditItem
        {
            get { return editItem; }
            set { editItem = value; }
        }

        /// <summary>
        /// -1 when there is no definition.
        /// </summary>
        public int EditID
        {
            get
            {
                if (Define != null)
                    return Define.Control_ID;
                return -1;
            }
        }

        private string editName = string.Empty;
        public string EditName
        {
            // With a definition its Control_Name wins, and a name set through the setter is not
            // returned.
            get
            {
                if (Define != null)
                    return Define.Control_Name;
                return editName;
            }
            set
            {
                editName = value;
            }
        }

        public string EditTitle
        {
            get
            {
                if (Define != null)
                    return Define.Control_Title;
                return string.Empty;
            }
        }

        private IBaseMDForm owner;
        public IBaseMDForm Owner
        {
            get { return owner; }
            private set { owner = value; }
        }

        public TBindSource BindSource
        {
            get
            {
                // Null unless the form has an entity and the definition names a table; the source
                // is then looked up by that table's name.
                if (Owner != null && Define != null &&
                    Owner.Entity != null && Define.Table != null)
                    return Owner.Entity.SourceList.GetSource(Define.Table.Name);
                return null;
            }
        }

        private PluginSocket<IEditWrapper> plugins = null;
        public PluginSocket<IEditWrapper> Plugins
        {
            get
            {
                // Made on first access, so AddPlugin always has a socket while ActivatePlugins and
                // DeactivatePlugins do nothing before one exists.
                if (plugins == null)
                    plugins = new PluginSocket<IEditWrapper>(this);
                return plugins;
            }
        }

        public void BuildPlugins()
        {
            if (Define == null)
                return;
            // Without a definition no plugins are built; otherwise the ancestor list is walked
            // from its last entry to its first, each entry adding to the same socket with true
            // passed as the last argument.
            List<ControlTypeDefine> cds = Define.ControlType.GetAncestorList();
            for (int i = cds.Count - 1; i >= 0; i--)
            {
                PluginSocket<IEditWrapper>.Build(this, cds[i], ref plugins, true);
            }
        }

        public void ActivatePlugins()
        {
            if (plugins != null)
                plugins.Activate();
        }

        public void DeactivatePlugins()
        {
            if (plugins != null)
            {
                // The socket is disposed and the field cleared, so the next Plugins access makes a
                // fresh one.
                plugins.Dispose();
                plugins = null;
            }
        }

        public void AddPlugin(int Seq_no, IPlugin<IEditWrapper> instance)
        {
            this.Plugins.AddNew(Seq_no, instance, PluginSocketReplaceCode.OnlyAppend);
        }

        public void AddPlugin(int Seq_no, IPlugin<IEditWrapper> instance, PluginSocketReplaceCode AppendCode)
        {
            this.Plugins.AddNew(Seq_no, instance, AppendCode);
        }

        public object AsType(System.Type aType, bool NeedExists)
        {
            return PluginSocket<IEditWrapper>.AsType(this, aType, NeedExists);
        }

        public void Dispose()
        {
            DeactivatePlugins();
            Define = null;
            EditItem = null;
            Wrapper = null;
            Owner = null;
            ParentEdit = null;
            plugins = null;
        }
    }

    public class EditWrapperService
    {
        public static IEditWrapper Build(ControlDefine define, IBaseMDForm owner, IEditBuild parentEdit)
        {
            IEditWrapper ew = new EditWrapper(define, owner, parentEdit);
            // The built editor is used here only for the unit check below; it is not stored on the
            // wrapper by this method.
            object ed = define.ControlBuilder.Build(ew);
            // Only the first editor that supports units, has a unit and whose wrapper has a bound
            // source sets the form's current unit; once set, later editors leave it.
            if (owner.CurrentUnit == null && ed is ISupportUnit)
            {
                IUnit tUnit = (ed as ISupportUnit).Unit;
                if (tUnit != null && ew.BindSource != null)
                    owner.CurrentUnit = tUnit;
            }
            owner.EditWrappers.Add(ew);
            return ew;
        }

        public static IEditWrapper Build(string editName, object editItem, Welroren.MDA.Base.IBaseMDForm form)
        {
            // No definition, so this wrapper reports the given name, EditID -1, an empty title and
            // no bound source.
            IEditWrapper ew = new EditWrapper(editName, form);
            ew.EditItem = editItem;
            form.EditWrappers.Add(ew);
            return ew;
        }

    }
}
