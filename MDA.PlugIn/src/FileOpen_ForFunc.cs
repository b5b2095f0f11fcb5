/*
 * Opens a file that belongs to the current record of a chosen table, and watches a second file so
 * that saving it runs a configured expression. DoExecute evaluates both names against the current
 * row, replaces any earlier watcher for the same watch name, and then launches the file. Each
 * FileOpenHandler owns one FileSystemWatcher and reports writes as SaveContextArgs. The callback
 * goes through WorkbenchService and is only evaluated while the plug-in is active. Deactivate
 * disposes every watcher still held.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;

using Welroren.MDA.Base;
using Welroren.MDA.Forms;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 以附件方式打开文件的功能插件：执行时按当前记录取 OpenFileName 打开，
    /// 并监控 WatchFileName，文件保存后以 SaveContextArgs 调用 FileHandler
    /// </summary>
    public class FileOpen_ForFunc : BaseFuncClientExecutor
    {
        /// <summary>
        /// Keyed by the watch name as evaluated and compared case-insensitively, so "A.txt" and
        /// "a.txt" share one entry, and opening again replaces the watcher rather than adding a
        /// second one.
        /// </summary>
        private readonly Dictionary<string, FileOpenHandler> m_Handlers = new Dictionary<string, FileOpenHandler>(StringComparer.OrdinalIgnoreCase);

        /// <summary>取当前记录的表，为空时为主表</summary>
        public string TableName { get; set; }

        /// <summary>要打开的文件名</summary>
        public IExpr<string, IRecContext> OpenFileName { get; set; }

        /// <summary>要监控的文件名</summary>
        public IExpr<string, IRecContext> WatchFileName { get; set; }

        /// <summary>监控的文件保存后的处理，参数为 SaveContextArgs</summary>
        public IExpr<bool, object> FileHandler { get; set; }

        public FileOpen_ForFunc(MDFunctionClient sender) : base(sender) { }

        protected override void DoExecute(object sender, FunctionContext e)
        {
            MDTable table = string.IsNullOrEmpty(TableName) ? Owner.Entity.MTable : Owner.Entity.GetTable(TableName);
            DataRow row = table == null ? null : table.DefaultSource.Row;
            // No row, no expression or an empty file name ends silently without opening anything.
            if (row == null || OpenFileName == null) return;
            IRecContext rec = new RecEventContext(row);
            string fileName = OpenFileName.GetValue(sender, rec);
            if (string.IsNullOrEmpty(fileName)) return;

            string watchName = WatchFileName == null ? null : WatchFileName.GetValue(sender, rec);
            if (!string.IsNullOrEmpty(watchName))
            {
                FileOpenHandler handler;
                if (m_Handlers.TryGetValue(watchName, out handler))
                    handler.Dispose();
                // The watcher is set up before the file is launched, so writes made right after
                // opening are already seen.
                m_Handlers[watchName] = new FileOpenHandler(row, watchName, Handler_Saved);
            }
            Process.Start(fileName);
        }

        private void Handler_Saved(object sender, SaveContextArgs e)
        {
            // FileSystemWatcher raises events on a background thread, so the handler is passed to
            // WorkbenchService instead of being run in place. Active is checked inside, so a save
            // that arrives after Deactivate evaluates nothing.
            WorkbenchService.SafeThreadAsyncCall(delegate
            {
                if (FileHandler != null && Active)
                    FileHandler.GetValue(this, e);
            });
        }

        protected override void Deactivate()
        {
            foreach (FileOpenHandler handler in m_Handlers.Values)
                handler.Dispose();
            m_Handlers.Clear();
            base.Deactivate();
        }
    }

    /// <summary>
    /// 打开的文件：监控文件的保存
    /// </summary>
    public class FileOpenHandler : IDisposable
    {
        private readonly FileSystemWatcher m_Watcher;
        private readonly EventHandler<SaveContextArgs> m_Saved;

        /// <summary>文件所属的对象（记录）</summary>
        public object Target { get; private set; }

        public string FileName { get; private set; }

        public FileOpenHandler(object Target, string FileName, EventHandler<SaveContextArgs> Saved)
        {
            this.Target = Target;
            // Resolved to a full path, so a relative name is taken against the current directory
            // and the watcher gets a real directory plus a file-name filter.
            this.FileName = Path.GetFullPath(FileName);
            m_Saved = Saved;
            m_Watcher = new FileSystemWatcher(Path.GetDirectoryName(this.FileName), Path.GetFileName(this.FileName));
            // Only content writes and size changes trigger Changed; one save may raise it several
            // times, and each time reaches m_Saved.
            m_Watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size;
            m_Watcher.Changed += new FileSystemEventHandler(Watcher_Changed);
            m_Watcher.EnableRaisingEvents = true;
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            m_Saved(this, new SaveContextArgs(this));
        }

        /// <summary>文件的内容</summary>
        public string GetText()
        {
            return File.ReadAllText(FileName);
        }

        public void Dispose()
        {
            m_Watcher.Dispose();
        }
    }

    /// <summary>
    /// 文件保存的参数
    /// </summary>
    public class SaveContextArgs : EventArgs
    {
        /// <summary>
        /// The args carry the handler itself, so FileHandler can reach the record through Target
        /// and the saved contents through GetText.
        /// </summary>
        public FileOpenHandler Owner { get; private set; }

        public SaveContextArgs(FileOpenHandler Owner)
        {
            this.Owner = Owner;
        }
    }
}
