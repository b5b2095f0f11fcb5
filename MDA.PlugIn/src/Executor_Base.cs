/*
 * Runs a subclass's DoExecute when the owning entity client applies updates. The Options flags
 * decide the timing: before the update (ApplyUpdating) or after it (ApplyUpdated). Activate wires
 * the handler after base activation, and Deactivate unwires it before base teardown. Options must
 * therefore be set before activation to take effect. GetErrorLevel maps the same flags to the
 * severity a check reports.
 */
using System;
using Welroren.MDA.Utils;
using Welroren.MDA.Core;
using Welroren.MDA.Base;
using SystemEx;

namespace Welroren.MDA.PlugIn
{
	[Flags]
	public enum EntityClientExecutorOption
	{
		NO_OPTION = 0,
		Check = 1,
		Executed = 2,
		CheckNeedConfirm = 4,
		CheckJustHint = 8,
		SuspendHotSpot = 16,
		/// <summary>
		/// An alias with value 2, so setting it is exactly the same as setting Executed.
		/// </summary>
		UpdateCommitAfter = Executed
    }

	public abstract class BaseEntityClientExecutor : BasePlugin_EntityClient
	{
		private EntityClientExecutorOption fx;
		public EntityClientExecutorOption Options
		{
			get { return fx; }
			set { fx = value; }
		}

		public BaseEntityClientExecutor(MDEntityClient owner) : base(owner) 
		{ 
		}

		protected abstract void DoExecute(object sender, EntityUpdateContext e);

		protected override void Activate()
		{
			base.Activate();
			DoConnect(true);
		}

		protected override void Deactivate()
		{
			this.DoConnect(false);
			base.Deactivate();
		}

		private void DoConnect(bool active)
		{
			// Both handlers are removed first so that a repeated activation never leaves a second
			// subscription; with active false this removal is all that runs.
			base.Owner.ApplyUpdating -= new EventHandler<EntityUpdateContext>(this.DataSet_ApplyUpdating);
			base.Owner.ApplyUpdated -= new EventHandler<EntityUpdateContext>(this.DataSet_ApplyUpdated);
			if (active)
			{
				// Check wins over Executed: with both set (value 3) only ApplyUpdating is hooked,
				// so DoExecute runs once, before the update.
				if ((this.Options & EntityClientExecutorOption.Check) == EntityClientExecutorOption.Check)
				{
					base.Owner.ApplyUpdating += new EventHandler<EntityUpdateContext>(this.DataSet_ApplyUpdating);
				}
				else
				{
					if ((this.Options & EntityClientExecutorOption.Executed) == EntityClientExecutorOption.Executed)
					{
						base.Owner.ApplyUpdated += new EventHandler<EntityUpdateContext>(this.DataSet_ApplyUpdated);
					}
				}
			}
		}

		private void DataSet_ApplyUpdated(object sender, EntityUpdateContext e)
		{
			this.DoExecute(sender, e);
		}

		private void DataSet_ApplyUpdating(object sender, EntityUpdateContext e)
		{
			this.DoExecute(sender, e);
		}

		private void m_Entity_Updating(object sender, EntityUpdateContext e)
		{
			this.DoExecute(sender, e);
		}

		internal static ErrorLevel GetErrorLevel(EntityClientExecutorOption Options)
		{
			// CheckNeedConfirm is tested first, so Options 12 (both hint flags) gives NeedConfirm,
			// while Options 1 (Check alone) falls through to NeedToFix.
			if ((Options & EntityClientExecutorOption.CheckNeedConfirm) ==
				 EntityClientExecutorOption.CheckNeedConfirm)
			{
				return ErrorLevel.NeedConfirm;
			}
			if ((Options & EntityClientExecutorOption.CheckJustHint) ==
				 EntityClientExecutorOption.CheckJustHint)
			{
				return ErrorLevel.JustHint;
			}
			return ErrorLevel.NeedToFix;
		}
	}

}
