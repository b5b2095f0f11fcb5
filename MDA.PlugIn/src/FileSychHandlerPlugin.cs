/*
 * Moves a stored file record between the mymda_file entity and a local folder. On activation it
 * attaches a download to the owner's Loaded event and to an optional named function, and an upload
 * to another named function. On deactivation it may upload once more, then detaches everything and
 * disposes the file entity. DownLoad and UpLoad both look up the record whose Full_name equals
 * ServerFullName. Each then runs that entity's own DownLoad or Upload function, passing the row
 * and the local folder as context values.
 */
using System;
using Welroren.MDA.Base;
using System.IO;

namespace Welroren.MDA.PlugIn
{
    public class FileSychHandlerPlugin: BasePlugin_EntityClient
    {
        private MDEntityClient _Entity = null;
        private string _ServerFullName;
        private PathType _LocalPathType;
        private string _LocalFolderName;
        private bool _IsDownLoadWhenEnter;
        private bool _IsUploadWhenExit;
        private string _DownLoadFunc;
        private string _UploadFunc;

        #region
        public string ServerFullName
        {
            get{ return _ServerFullName;}
            set{  _ServerFullName = value;}		
        }
		
        public PathType LocalPathType
        {
            get{ return _LocalPathType;}
            set{  _LocalPathType = value;}		
        }
		
        public string LocalFolderName
        {
            get{ return _LocalFolderName;}
            set{  _LocalFolderName = value;}		
        }
		
        public bool IsDownLoadWhenEnter
        {
            get{ return _IsDownLoadWhenEnter;}
            set{  _IsDownLoadWhenEnter = value;}		
        }
		
        public bool IsUploadWhenExit
        {
            get{ return _IsUploadWhenExit;}
            set{  _IsUploadWhenExit = value;}		
        }
		
        public string DownLoadFunc
        {
            get{ return _DownLoadFunc;}
            set{  _DownLoadFunc = value;}		
        }
		
        public string UploadFunc
        {
            get{ return _UploadFunc;}
            set{  _UploadFunc = value;}		
        }

		
        #endregion

        public FileSychHandlerPlugin(MDEntityClient Owner)
            : base(Owner)
        {
		}

        /// <summary>
        /// Builds the mymda_file entity on first use and reuses it until Deactivate disposes it and
        /// clears the field; the next call after that builds a fresh one.
        /// </summary>
        internal MDEntityClient GetEntity()
        {
            if (_Entity == null)
            {
                _Entity = MDEntityClient.Build("mymda_file");
            }
            return _Entity;
        }

        protected override void Activate()
        {
 	         base.Activate();
             if (IsDownLoadWhenEnter)
             {
                 this.Owner.Loaded += new EventHandler(_Entity_Loaded);
                 
             }
             if (!string.IsNullOrEmpty(DownLoadFunc))
             {
                 // The named functions are looked up in Owner.Funcs; whenever they run, their
                 // DftExecute handlers perform the download, or the upload with IsShowMessage
                 // true.
                 this.Owner.Funcs[DownLoadFunc].DftExecute += new EventHandler<FunctionContext>(FileSychHandlerPlugin_Executing);
             }
             if (!string.IsNullOrEmpty(UploadFunc))
             {
                 this.Owner.Funcs[UploadFunc].DftExecute += new EventHandler<FunctionContext>(Uploadfunc);
             }
        }

        void _Entity_Loaded(object sender, EventArgs e)
        {
            DownLoad();
        }

        private void Uploadfunc(object sender, FunctionContext e)
        {
            UpLoad(true);

        }



        private void FileSychHandlerPlugin_Executing(object sender, FunctionContext e)
        {
            DownLoad();
            
        }

        private void DownLoad()
        {
            MDEntityClient fileEn = this.GetEntity();
            fileEn.MTable.Open();
            // Quotes in ServerFullName are doubled for the filter literal, so a'b gives Full_name
            // = 'a''b'; a null name is treated as empty.
            string filter = string.Format("Full_name = '{0}'", (ServerFullName ?? string.Empty).Replace("'", "''"));
            System.Data.DataRow[] rows = fileEn.MTable.Select(filter);
            // A missing record is an error rather than a skip: an MDAException naming
            // ServerFullName is thrown.
            if (rows.Length == 0)
            {
                throw new MDAException("Plugin Param ServerFullName errror:Table mymda_file does not hava ServerFullName {0}", ServerFullName);
            }

            FunctionClientContext context = new FunctionClientContext();
            context.SetValue("Row", ParamDirection.Internal, rows[0]);
            // The target folder is LocalFolderName combined under the folder PathService gives for
            // LocalPathType.
            context.SetValue("SelectedPath", Path.Combine(PathService.GetFolder(LocalPathType), LocalFolderName));
            // Only the first matching row is used when several rows share the same Full_name.
            fileEn.Funcs["DownLoad"].Execute(fileEn, context);
        }

        protected override void Deactivate()
        {
            base.Deactivate();
            // Runs after base.Deactivate, passing IsShowMessage as false, whereas the upload
            // function handler passes true.
            if (IsUploadWhenExit)
            {
                UpLoad(false);
            }
            if (IsDownLoadWhenEnter)
            {
                // Removing a freshly created delegate works because delegate removal matches on
                // target and method, so these lines undo the subscriptions made in Activate.
                this.Owner.Loaded -= new EventHandler(_Entity_Loaded);
            }
            if (!string.IsNullOrEmpty(DownLoadFunc))
            {
                this.Owner.Funcs[DownLoadFunc].DftExecute -= new EventHandler<FunctionContext>(FileSychHandlerPlugin_Executing);
            }
            if (!string.IsNullOrEmpty(UploadFunc))
            {
                this.Owner.Funcs[UploadFunc].DftExecute -= new EventHandler<FunctionContext>(Uploadfunc);
            }

            // Disposed last, after the exit upload has used it; the field is cleared so that
            // GetEntity rebuilds the entity if the plug-in is activated again.
            if (_Entity != null)
                _Entity.Dispose();
            _Entity = null;
        }	

        private void UpLoad(bool IsShowMessage)
        {
            MDEntityClient fileEn = this.GetEntity();
            fileEn.MTable.Open();
            string filter = string.Format("Full_name = '{0}'", (ServerFullName ?? string.Empty).Replace("'", "''"));
            System.Data.DataRow[] rows = fileEn.MTable.Select(filter);
            if (rows.Length == 0)
            {
                throw new MDAException("Plugin Param ServerFullName errror: does not hava ServerFullName {0}", ServerFullName);
            }
            FunctionClientContext context = new FunctionClientContext();

            string folderName = Path.Combine(PathService.GetFolder(LocalPathType), LocalFolderName);
          

            context.SetValue("Row", rows[0]);
            context.SetValue("SelectedPath", folderName);
            context.SetValue("IsShowMessage", IsShowMessage);

            fileEn.Funcs["Upload"].Execute(fileEn, context);
        
        }
     
    }
}
