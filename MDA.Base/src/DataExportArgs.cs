/*
 * Holds the settings for one data export: the mode, the record range, the target path, the tables
 * and, once prepared, the filtered views. Two dictionaries map each export mode to a type for an
 * optional settings page; both start at the typeof(object) placeholder.
 * RefreshTypeforExportDataOnly copies the data-only entry from optionMap into typeMap.
 * IsShowSetting, CreateSettingCtl and CreateSettingObject then read typeMap for the current
 * Option.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public enum DataExportOption
    {
        /// <summary>
        /// 导出表结构
        /// </summary>
        ExportStructure,
        /// <summary>
        /// 导出结构与数据
        /// </summary>

        ExportStructureAndData,
        /// <summary>
        /// An alias with the same value as ExportStructureAndData, so lookups keyed by either name
        /// hit the same dictionary entry.
        /// </summary>
        ExportData = ExportStructureAndData,
        /// <summary>
        /// 只导出数据
        /// </summary>
        [SettingsProperty(typeof(DataExportArgs_DataOnlyOption))]
        ExportDataOnly
    }

    public enum ExportRecordRange
    { CurrentRecord, DataSource }
    public enum ExportRecordSelect
    { AllRecords, SelectedRecord, FilteredRecord }
    public class DataExportArgs_DataOnlyOption
    {
        public ExportRecordRange RecordRange
        {
            get;
            set;
        }

        public ExportRecordSelect RecordSelect
        {
            get;
            set;
        }


    }

    public class DataExportArgs
    {
        /// <summary>
        /// Seeds both maps with one entry per distinct mode; the ExportData alias needs no entry of
        /// its own.
        /// </summary>
        public DataExportArgs()
        {
            optionMap.Add(DataExportOption.ExportStructure, EmptySettingProperty);
            optionMap.Add(DataExportOption.ExportStructureAndData, EmptySettingProperty);
            optionMap.Add(DataExportOption.ExportDataOnly, EmptySettingProperty);

            typeMap.Add(DataExportOption.ExportStructure, EmptySettingProperty);
            typeMap.Add(DataExportOption.ExportStructureAndData, EmptySettingProperty);
            typeMap.Add(DataExportOption.ExportDataOnly, EmptySettingProperty);


        }

        public DataExportArgs(DataExportOption option, ExportRecordRange recordRange, string filePath, IList<ExportTableDefine> tableDefines)
            : this()
        {
            Option = option;
            RecordRange = recordRange;
            FilePath = filePath;
            TableDefines = tableDefines;
        }
        /// <summary>
        /// typeof(object) serves as the "no settings page" marker; IsTypeEmpty compares against it.
        /// </summary>
        public Type EmptySettingProperty
        {
            get
            {
                return typeof(object);
            }
        }

        public DataExportOption Option { get; set; }
        public bool NeedDetail { get; set; }  //Option 为ExportStructureAndData时有效。

        public ExportRecordRange RecordRange { get; set; }

        public string FilePath { get; set; }

        public IList<ExportTableDefine> TableDefines { get; set; }

        /// <summary>
        /// Null until DataExportManager prepares the data; it stays null when only the structure is
        /// exported.
        /// </summary>
        public Dictionary<string, DataView> DataViews
        {
            get;
            set;
        }

        /// <summary>
        /// optionMap holds the type each mode may use, and typeMap holds the type in effect now;
        /// only typeMap is read when building settings.
        /// </summary>
        private Dictionary<DataExportOption, Type> optionMap = new Dictionary<DataExportOption, Type>();
        private Dictionary<DataExportOption, Type> typeMap = new Dictionary<DataExportOption, Type>();


        //是否显示 参数设置控件。
        public bool IsShowSetting
        {
            get {
                return !IsTypeEmpty();
            }
        }


        public void RefreshTypeforExportDataOnly(bool MasterDetail, bool SelectedRecord)
        {
            typeMap[DataExportOption.ExportDataOnly] = optionMap[DataExportOption.ExportDataOnly];
        }

        //参数设置控件。
        public Control CreateSettingCtl()
        {
            // A type that does not derive from Control gives no settings control, including the
            // typeof(object) placeholder.
            Type type = typeMap[Option];
            if (type.IsSubclassOf(typeof(Control)) == false)
                return null;


            return TUtility.CreateInstance(type) as Control;
        }

        //参数实例Object.
        public object CreateSettingObject()
        {
            Type type = typeMap[Option];
            // For a control type the settings object is the ModuleInfo of a freshly built control,
            // which is expected to be a ModuleControl; any other type is instantiated directly.
            if (type.IsSubclassOf(typeof(Control)))
                return (CreateSettingCtl() as ModuleControl).ModuleInfo;

            return TUtility.CreateInstance(type);
        }

        public bool IsTypeEmpty()
        {
            // True when the current mode still maps to the typeof(object) marker, which makes
            // IsShowSetting false.
            if (typeMap[Option] == EmptySettingProperty)
                return true;   //当前方式无设置参数属性页

            return false;
        }

    }

}
