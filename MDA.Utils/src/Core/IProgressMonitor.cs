using System;

namespace Welroren.MDA.Core
{
	/// <summary>
	/// Reports the progress of a task: BeginTask starts it with its amount of work, WorkDone and
	/// TaskName follow it, Done ends it.
	/// </summary>
	public interface IProgressMonitor
	{
		int WorkDone { get; set; }
		string TaskName { get; set; }
		bool ShowingDialog { get; set; }
		bool IsCancelled { get; }
		void BeginTask(string name, int totalWork, bool allowCancel);
		void Done();
		event EventHandler Cancelled;
	}
}
