/*
 * Builds DevExpress submenu items from CommandDefine records and gives them plugin support.
 * MDBarSubItem copies its name, caption, hint, id, merge order and icon from its definition and
 * holds a plugin socket that is created when first needed. SubItemBuilder.Build returns an item
 * already registered with the bar manager under the command's name, or else calls the builder's
 * Create. Create makes a new submenu and fills it by building each child on the menu the same way,
 * so shared items are reused. SkinSubItemBuilder instead hands a new submenu to
 * MDLookAndFeelMenu.Mount.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using Welroren.MDA.Base;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
	public class MDBarSubItem : BarSubItem, IBarItem
	{
		protected CommandDefine define;
		/// <summary>
		/// Raised only through OnEnableCheck; subscribers decide the item's enabled state.
		/// </summary>
		public event EventHandler BarEnableCheck;
		public void OnEnableCheck()
		{
			if (BarEnableCheck != null)
				BarEnableCheck(this, EventArgs.Empty);
		}
		
		public MDBarSubItem()
		{
		}

		public MDBarSubItem(CommandDefine Define)
			:this()
		{
			this.Define = Define;
		}
		
		public MDBarSubItem(MDBarManager manager, CommandDefine define)
			: this(define)
		{
			// The owner comes from the manager, so the item belongs to the same form as its bar
			// manager.
			this.Owner = manager.Owner;
			this.Manager = manager;
		}
		#region IBarItem 成员
		public void BuildPlugins()
		{
			if (this.Define == null) return;
			List<CommandTypeDefine> lstParent = Define.CommandType.GetAncestorList();
			// The ancestor list is walked from its last entry to its first, and FPlugins is passed
			// by reference, so each call can create or extend the same socket instead of replacing
			// it.
			for (int i = lstParent.Count - 1; i >= 0; i-- )
			{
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
			// Goes through Plugins, so the socket is created on first use; this overload always
			// passes PluginSocketReplaceCode.New.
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
				// With the field null again, ActivatePlugins does nothing and the next Plugins
				// access starts an empty socket.
				FPlugins.Dispose();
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

		public CommandDefine Define
		{
			get
			{
				return define;
			}
			set
			{
				// Only a different, non-null definition updates the display properties. Setting
				// null, as Dispose does, clears the field but leaves the name, caption and icon as
				// they were.
				if (define != value)
				{
					define = value;
					if (define != null)
					{
						Name = define.Command_Name;
						Caption = define.Command_Title;
						Hint = define.HintText;
						PaintStyle = BarItemPaintStyle.CaptionGlyph;
						Id = define.Command_ID;
						MergeOrder = define.Command_No;

						// Icon_ID is turned into an index into the IconService.Normal image list.
						ImageIndex = IconService.Normal.GetIndex(define.Icon_ID);
					}
				}
			}
		}
		[NonSerialized]
		private IBaseMDForm mOwner;
		public IBaseMDForm Owner
		{
			get { return mOwner; }
			set { mOwner = value; }
		}
		#endregion
		
		protected override void Dispose(bool disposing)
		{
			this.Owner = null;
			this.Define = null;
			base.Dispose(disposing);
		}
	}

	public class SubItemBuilder : BaseCommandBuilder
	{
		#region ICommandBuilder 成员

		public override IBarItem Build(IBarManager manager, CommandDefine define)
		{
			MDBarManager barManager = manager as MDBarManager;
			MDBarSubItem FResult = null;
			// A nonzero LinkCommand_ID makes this entry an alias: lookup and creation use the
			// linked command's name and builder, so both entries yield the same item.
			if (define.LinkCommand_ID != 0)
			{
				FResult = barManager.Items[define.LinkCommand.Command_Name] as MDBarSubItem;
				if (FResult == null)
					FResult = define.LinkCommand.Builder.Create(manager, define.LinkCommand) as MDBarSubItem;
			}
			else
			{
				FResult = barManager.Items[define.Command_Name] as MDBarSubItem;
				if (FResult == null)
					FResult = define.Builder.Create(manager, define) as MDBarSubItem;
			}
			return FResult;
		}

		public override IBarItem Create(IBarManager manager, CommandDefine define)
		{
			MDBarManager barManager = manager as MDBarManager;
			MDBarSubItem FResult = new MDBarSubItem(manager as MDBarManager, define);
			BarItem item;
			// Children go through Build rather than Create, so a child already in the manager's
			// Items is added again instead of being duplicated. Null children and those not marked
			// IsOnMenu are skipped, as is any result that is not a BarItem.
			foreach (CommandDefine def in define.GetChildren())
			{
				if (def != null && def.IsOnMenu)
				{
					item = null;
					if (def.LinkCommand_ID != 0)
					{
						item = barManager.Items[def.LinkCommand.Command_Name] as BarItem;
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
						FResult.AddItem(item);
				}
			}
			return FResult;
		}

		#endregion
	}

	public class SkinSubItemBuilder : BaseCommandBuilder
	{
		public override IBarItem Build(IBarManager manager, CommandDefine define)
		{
			MDBarManager barManager = manager as MDBarManager;
			MDBarSubItem FResult = null;
			if (define.LinkCommand_ID != 0)
			{
				FResult = barManager.Items[define.LinkCommand.Command_Name] as MDBarSubItem;
				if (FResult == null)
					FResult = define.LinkCommand.Builder.Create(manager, define.LinkCommand) as MDBarSubItem;
			}
			else
			{
				FResult = barManager.Items[define.Command_Name] as MDBarSubItem;
				if (FResult == null)
					FResult = define.Builder.Create(manager, define) as MDBarSubItem;
			}
			return FResult;
		}

		public override IBarItem Create(IBarManager manager, CommandDefine define)
		{
			MDBarManager barManager = manager as MDBarManager;
			MDBarSubItem FResult = new MDBarSubItem(barManager, define);
			// Sets UseWindowsXPTheme on a new DefaultLookAndFeel, then passes it together with the
			// submenu and the manager to MDLookAndFeelMenu.Mount.
			DefaultLookAndFeel dlf = new DefaultLookAndFeel();
			dlf.LookAndFeel.UseWindowsXPTheme = true;
			MDLookAndFeelMenu.Mount(FResult, dlf, barManager);
			return FResult;
		}
	}
}
