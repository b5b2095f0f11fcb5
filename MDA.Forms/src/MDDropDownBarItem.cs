/*
 * Builds large drop-down buttons from CommandDefine records. Each button shows a popup menu of
 * child commands and can run a business function when clicked. MDDropDownBarItem copies its
 * display properties from the definition, always uses the drop-down button style and holds the
 * same on-demand plugin socket as the submenu item. PopupMenuItemBuilder.Build reuses a button
 * already registered in the manager or calls Create. Create builds each child command through its
 * own builder, collects the children in a new PopupMenu and attaches that menu as the button's
 * drop-down.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using Welroren.MDA.Base;
using System.Runtime.CompilerServices;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDDropDownBarItem : BarLargeButtonItem, IBarItem
    {
        public event EventHandler BarEnableCheck;
        public void OnEnableCheck()
        {
            if (BarEnableCheck != null)
                BarEnableCheck(this, EventArgs.Empty);
        }

        public MDDropDownBarItem()
        {
        }

        public MDDropDownBarItem(MDBarManager manager)
            : base(manager,(string)null)
        {
        }

		public MDDropDownBarItem(MDBarManager manager, CommandDefine define)
            : this(manager)
        {
			this.Owner = manager.Owner;
			// Owner is set before Define; OnClick later looks up the business function through
			// Owner.Entity.
			this.Define = define;
        }
        protected CommandDefine define = null;

		protected override void OnClick(BarItemLink link)
		{
			// Base click handling runs first; a Function_ID of 0 means no business function is
			// attached.
			base.OnClick(link);
			if (this.Define != null)
				if (this.Define.Function_ID != 0)
				{
					// The function client is taken from the owner's Funcs collection by
					// Function_ID and then executed with itself as the argument.
					MDFunctionClient func = Owner.Entity.Funcs[this.Define.Function_ID, true];
					func.Execute(func);
				}
		}
		#region IBarItem 成员

		private IBaseMDForm mOwner;
		public IBaseMDForm Owner
		{
			get { return mOwner; }
			set { mOwner = value; }
		}

		public Welroren.MDA.Base.CommandDefine Define
		{
			get
			{
				return define;
			}
			set
			{
				// Every display property is copied from the new value. Dispose clears only Owner
				// and leaves Define in place.
				if (define != value)
				{
					define = value;
					Name = define.Command_Name;
					Caption = define.Command_Title;
					Hint = define.HintText;
					// The DropDown style gives the button an arrow that opens DropDownControl, the
					// popup that the builder assigns.
					ButtonStyle = BarButtonStyle.DropDown;
					PaintStyle = BarItemPaintStyle.CaptionGlyph;
					Id = define.Command_ID;
					MergeOrder = define.Command_No;

					ImageIndex = IconService.Normal.GetIndex(define.Icon_ID);
				}
			}
		}
		public void BuildPlugins()
		{
			if (this.Define == null) return;
			List<CommandTypeDefine> lstParent = Define.CommandType.GetAncestorList();
			for (int i = lstParent.Count - 1; i >= 0; i--)
			{
				// Walks the ancestor list from its last entry to its first, sharing one socket
				// through the reference parameter.
				PluginSocket<IBarItem>.Build(this, lstParent[i], ref FPlugins, true);
			}
		}
		[NonSerialized]
		protected PluginSocket<IBarItem> FPlugins;
		public void ActivatePlugins()
		{
			if (FPlugins != null)
				FPlugins.Activate();
		}

		public void AddPlugin(int SeqNo, IPlugin<IBarItem> instance)
		{
			Plugins.AddNew(SeqNo, instance, PluginSocketReplaceCode.New);
		}

		public void AddPlugin(int SeqNo, IPlugin<IBarItem> instance, PluginSocketReplaceCode AppendCode)
		{
			Plugins.AddNew(SeqNo, instance, AppendCode);
		}

		public void DeactivatePlugins()
		{
			if (FPlugins != null)
			{
				FPlugins.Dispose();
				// After this, the Plugins getter creates a fresh, empty socket.
				FPlugins = null;
			}
		}

		public object AsType(Type aType, bool NeedExists)
		{
			return PluginSocket<IBarItem>.AsType(this, aType, NeedExists);
		}

		public PluginSocket<IBarItem> Plugins
		{
			get
			{
				if (FPlugins == null)
					FPlugins = new PluginSocket<IBarItem>(this);
				return FPlugins;
			}
		}

		#endregion
		
		protected override void Dispose(bool disposing)
		{
			this.Owner = null;
			base.Dispose(disposing);
		}
    }

    public class PopupMenuItemBuilder : BaseCommandBuilder
    {
        #region ICommandBuilder 成员

        public override IBarItem Build(IBarManager manager, CommandDefine define)
        {
            MDBarManager barManager = manager as MDBarManager;
            MDDropDownBarItem FResult = null;
            if (define.LinkCommand_ID != 0)
            {
                // A linked definition resolves to the linked command's item, so every alias shares
                // one button.
                FResult = barManager.Items[define.LinkCommand.Command_Name] as MDDropDownBarItem;
                if (FResult == null)
                    FResult = define.LinkCommand.Builder.Create(manager, define.LinkCommand) as MDDropDownBarItem;
            }
            else
            {
                FResult = barManager.Items[define.Command_Name] as MDDropDownBarItem;
                if (FResult == null)
                    FResult = define.Builder.Create(manager, define) as MDDropDownBarItem;
            }
            return FResult;
        }

        public override IBarItem Create(IBarManager manager, CommandDefine define)
        {
			MDBarManager barManager = manager as MDBarManager;
            MDDropDownBarItem FResult = new MDDropDownBarItem(manager as MDBarManager, define);
            // The popup uses the same bar manager as the button and is attached only after all
            // children have been added.
            PopupMenu FPopup = new PopupMenu(manager as BarManager);
            BarItem item;
            foreach (CommandDefine def in define.GetChildren())
            {
                if (def != null && def.IsOnMenu)
                {
					if (def.LinkCommand_ID != 0)
					{
						// For a linked child the manager is searched under the child's own name,
						// while a missing item is built from the linked command's definition and
						// builder.
						item = barManager.Items[def.Command_Name] as BarItem;
						if (item == null)
							item = def.LinkCommand.Builder.Build(manager, def.LinkCommand) as BarItem;
					}
					else
					{
						item = barManager.Items[def.Command_Name] as BarItem;
						if (item == null)
							item = def.Builder.Build(manager, def) as BarItem;
					}
                    if (item != null)
                        FPopup.AddItem(item);
                }
            }
            if (FPopup != null && FResult != null)
                FResult.DropDownControl = FPopup;
            return FResult;
        }

        #endregion
    }
}
