/*
 * Runs an export of an entity's data sources. It makes one DataView per source, picks an exporter
 * for the chosen ExportStyle, and on Export first filters and sorts those views according to
 * DataExportArgs. It then hands the args, now carrying the views, to the exporter. For
 * structure-only exports no views are attached.
 */
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;
namespace Welroren.MDA.Base
{
    public class DataExportManager
    {
        /// <summary>
        /// Views are keyed by source name, so two sources with the same name would make
        /// Dictionary.Add throw here.
        /// </summary>
        public DataExportManager(DataExportArgs ExportArgs, ExportStyle ExportStyle, MDEntityClient DataModule)
        {
            this.ExportArgs = ExportArgs;
            this.ExportStyle = ExportStyle;
            this.Entity = DataModule;
            BindExportService();

            FViews = new Dictionary<string, System.Data.DataView>(); 

            MDTable Source;
            foreach (DMSource ds in Entity.SourceList)
            {
                Source = ds.Source.Table;
                DataView dv = new DataView(Source);
                FViews.Add(ds.Name, dv);

            }

        }

        private ExportStyle ExportStyle; 
        /// <summary>
        /// Excel, Txt and XML each get their own exporter; any other value leaves ExportService
        /// null.
        /// </summary>
        private void BindExportService()
        {
            switch (ExportStyle)
            {
                case ExportStyle.Excel:
                    ExportService = new ExportDataToExcel();
                    break;
                case ExportStyle.Txt:
                    ExportService = new ExportDataToText();
                    break;
                case ExportStyle.XML:
                    ExportService = new ExportDataToXML();
                    break;
            }

        }

         
        IExportData ExportService = null;

        private DataExportArgs ExportArgs;
        private Dictionary<string, DataView> FViews;
        private MDEntityClient Entity = null; 

        /// <summary>
        /// The filter pass must run before the master pass: the first resets each exported view's
        /// RowFilter to its source filter, and the second ANDs master conditions onto it. In the
        /// other order the master restriction on child views would be overwritten.
        /// </summary>
        private void PrepareData()
        {
            ExportArgs.DataViews = null;
            if (ExportArgs.Option == DataExportOption.ExportStructure)
                return;

            //Filter Data
            foreach (ExportTableDefine ExpTable in ExportArgs.TableDefines)
            {
                var ETable = ExpTable.ETableDefine;
                DMSource DMSource = Entity.SourceList[ETable.Name];
                DataView view = FViews[DMSource.Name];

                //Main Filter
                view.RowFilter = DMSource.Source.Filter;
                view.Sort = DMSource.Source.Sort; 
 
            }

            //Set master filter
            foreach (ExportTableDefine ExpTable in ExportArgs.TableDefines)
            {
                var ETable = ExpTable.ETableDefine;
                DMSource DMSource = Entity.SourceList[ETable.Name];

                // Only top-level sources (no master) drive the master filtering; detail sources
                // are handled as children of their master.
                if (DMSource.Source.MasterSource != null)
                    continue;

                DataView view = FViews[DMSource.Name];

                // CurrentRecord narrows the master view to the key of its current row and
                // restricts every direct child view to rows related to that row.
                if (ExportArgs.RecordRange == ExportRecordRange.CurrentRecord)
                {

                    //set master key
                    view.RowFilter = TTableHelper.GetKeyFilter(DMSource.Source.Row); 
                    foreach (KeyValuePair<string, DataView> item in FViews)
                    {
                        DMSource ChildDS = Entity.SourceList[item.Key];
                        if (ChildDS.Source.MasterSource == DMSource.Source)
                        {
                            //设置MasterRelation
                            string Filter = TTableHelper.GetFilterByMaster(DMSource.Source.Row, ChildDS.Source.MasterRelation);

                            // An existing child filter is kept and combined, for example "A=1"
                            // plus "B=2" becomes "(A=1) and (B=2)".
                            if (string.IsNullOrEmpty(item.Value.RowFilter))
                                item.Value.RowFilter = Filter;
                            else
                                item.Value.RowFilter = "(" + item.Value.RowFilter + ") and (" + Filter + ")";
                        }
                    }


                }
                else
                {
                    // For the whole data source, each visible master row asks every child table to
                    // fetch its detail rows, so the children hold data for all exported masters.
                    MDTableList children = (view.Table as MDTable).GetChildTables();
                    if (children != null)
                    {
                        foreach (System.Data.DataRowView dv in view)
                        {
                            foreach (MDTable child in children)
                                child.FetchDataByMaster(dv.Row);
                        }
                    }
                }
            }

            // The views are attached only after filtering is done, so exporters never see
            // half-prepared filters.
            ExportArgs.DataViews = FViews;

        }

        /// <summary>
        /// Prepares the views and returns whatever the chosen exporter reports.
        /// </summary>
        public bool Export()
        {
            PrepareData();
            bool ok = ExportService.Export(ExportArgs);
            return ok; 
        }

    }

    
}
