/*
 * Attaches client-side behaviour to named functions of a form-editing entity: opening listed forms
 * one after another, opening filtered lists for comparison, and syncing a form's controls and
 * commands through picker forms. Each picker is driven by a pair of handlers. The BeforeOpen
 * handler fills the second form's rows and sets isSelect and Existed to the same value, by
 * matching each row against the owner's Control or Command table. The AfterOpen handler reads both
 * flags back, adding a row for each newly ticked item and deleting the row of each unticked item
 * that existed. Most handlers read Form_ID, Entity_ID or Ancestor_ID from the owner's current
 * master record, so a record must be current when the function runs.
 */
namespace Welroren.MDA.Tools 
{
   /// <summary>
   /// Plugin socket whose OnLoadPlugins wires the handler methods below to functions found on the
   /// entity client; the handlers reach the entity's tables through Owner.
   /// </summary>
   public class mdForm_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient 
   {
      public override string HostName 
      {
         get 
         {
            return "mdForm_Edit";
         }
      }
      /// <summary>
      /// Each block looks up one function by name and builds its plugin only when the lookup
      /// returns non-null, so a function absent from sender.Funcs just gets no plugin. Owner is set
      /// to the same function the plugin is then added to.
      /// </summary>
      protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
      {
         Welroren.MDA.Base.MDFunctionClient __function = null;
         // Form_OpenAll runs __DD324569 as its RunExpr.
         __function = sender.Funcs["Form_OpenAll", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.FuncClientExecutor __plugin = new Welroren.MDA.PlugIn.FuncClientExecutor(__function);
            __plugin.Owner = __function;
            __plugin.RunExpr = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FunctionContext>(__DD324569, "");
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.Visiable /* 32 */;
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         // Control_AddFields gets a plain function plugin bound to the Control table and its
         // Control_id key, with a constant-false CheckExpr and no handler of its own.
         __function = sender.Funcs["Control_AddFields", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.FuncClient __plugin = new Welroren.MDA.PlugIn.FuncClient(__function);
            __plugin.Owner = __function;
            __plugin.CheckExpr = new Welroren.MDA.Base.ConstExpr<bool, Welroren.MDA.Base.IRecContext>(false);
            __plugin.Options = Welroren.MDA.PlugIn.FuncArgsHandleOption.UseEntity /* 13 */;
            __plugin.TableName = @"Control";
            __plugin.KeyField = @"Control_id";
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         // Control_Compare opens mdControl.List modally, filtered by the condition text that
         // __DD206951 writes.
         __function = sender.Funcs["Control_Compare", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(__function);
            __plugin.Owner = __function;
            __plugin.FormName = @"mdControl.List";
            __plugin.Where = new Welroren.MDA.Base.EventTemplate<Welroren.MDA.Base.IRecContext>(__DD206951, "");
            __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Modality /* 2 */;
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.CanReadonly /* 8 */;
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         // Command_Inheriting and Command_Ancestor both open mdCommand.List modally, each with its
         // own filter writer; this one also sets NewForm to false and is added with 2 as the first
         // AddPlugin argument, where the other blocks pass 1.
         __function = sender.Funcs["Command_Inheriting", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(__function);
            __plugin.Owner = __function;
            __plugin.FormName = @"mdCommand.List";
            __plugin.Where = new Welroren.MDA.Base.EventTemplate<Welroren.MDA.Base.IRecContext>(__DD205716, "");
            __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Modality /* 2 */;
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.CanReadonly /* 8 */;
            __plugin.NewForm = false;
            __function.AddPlugin(2, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         __function = sender.Funcs["Command_Ancestor", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(__function);
            __plugin.Owner = __function;
            __plugin.FormName = @"mdCommand.List";
            __plugin.Where = new Welroren.MDA.Base.EventTemplate<Welroren.MDA.Base.IRecContext>(__DD205319, "");
            __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Modality /* 2 */;
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.CanReadonly /* 8 */;
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         // The four picker functions from here on open a helper form in Continual mode, filling it
         // in BeforeOpen and applying the user's ticks in AfterOpen.
         __function = sender.Funcs["Control_ItemSet", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(__function);
            __plugin.Owner = __function;
            __plugin.FormName = @"mdField_Helps";
            __plugin.BeforeOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD315083, "");
            __plugin.AfterOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD315104, "");
            __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Continual /* 1 */;
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.CanReadonly /* 8 */;
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         __function = sender.Funcs["Command_Inheriting_Set", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(__function);
            __plugin.Owner = __function;
            __plugin.FormName = @"mdCommand_Helps";
            __plugin.BeforeOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD315837, "");
            __plugin.AfterOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD315851, "");
            __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Continual /* 1 */;
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.CanReadonly /* 8 */;
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         __function = sender.Funcs["Control_Inheriting_Set", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(__function);
            __plugin.Owner = __function;
            __plugin.FormName = @"mdControl_Helps";
            __plugin.BeforeOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD316569, "");
            __plugin.AfterOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD316654, "");
            __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Continual /* 1 */;
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.CanReadonly /* 8 */;
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
         __function = sender.Funcs["Command_ItemSet", true];
         if (__function != null)
         {
            Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(__function);
            __plugin.Owner = __function;
            __plugin.FormName = @"mdFunction_Helps";
            __plugin.BeforeOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD328081, "");
            __plugin.AfterOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(__DD328083, "");
            __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.Continual /* 1 */;
            __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.CanReadonly /* 8 */;
            __function.AddPlugin(1, __plugin, Welroren.MDA.Base.PluginSocketReplaceCode.NoTranscend /* 1 */);
         }
      }
      /// <summary>
      /// Walks the master table's default source from its current position until Eof and opens the
      /// form of each record. The loop keeps going without a question when the form's
      /// OpenStyle_Code is ShowModal; otherwise it asks "下一个?" and stops on a negative answer. It
      /// always returns false.
      /// </summary>
      bool __DD324569(object sender, Welroren.MDA.Base.FunctionContext e)
      {
         while (!Owner.MTable.DefaultSource.Eof)
         {
            Welroren.MDA.Base.IRecContext form_record = Owner.MTable.CurrentRecord(false);
            // Timing starts before the form definition is loaded, so the measured span covers
            // lookup, creation and ShowForm together.
            System.DateTime __start = System.DateTime.Now;
            Welroren.MDA.Base.FormDefine __form_define = Welroren.MDA.Base.FormDefine.GetByID(form_record["Form_ID"].AsInt, true);
            Welroren.MDA.Base.IBaseMDForm __form_instance = Welroren.MDA.Base.FormService.Create(__form_define);
            __form_instance.ShowForm(); 
            System.TimeSpan __ts = System.DateTime.Now - __start;
            // The hint shows whole seconds, a dot, then milliseconds padded to three digits; for a
            // span of 2.047 s, (int)TotalSeconds is 2 and Milliseconds is 47, giving "2.047".
            Welroren.MDA.Core.HintService.HintInfo(string.Format("{0} 打开时间 {1}.{2:D3}", __form_define, (int)__ts.TotalSeconds, __ts.Milliseconds));
            // The || short-circuits, so a ShowModal form never triggers the question. On a
            // negative answer the break comes before Dispose and MoveNext, so the current form
            // stays open and the cursor stays on its record.
            if (!((__form_define.OpenStyle_Code == Welroren.MDA.Base.FormOpenStyle.ShowModal) || global::Welroren.MDA.Core.MessageService.AskQuestionFormatted(@"下一个?")))
               break;
            // The form is disposed before the cursor moves on, so only one form instance from this
            // loop is alive at a time.
            __form_instance.Dispose();
            Owner.MTable.DefaultSource.MoveNext();
         }
         return false;
      }
      /// <summary>
      /// Writes one equality condition for the list filter, choosing the first non-null of
      /// Field_ID, ETable_ID and Function_ID on the current Control record and falling back to
      /// Control_Name. For example, with Field_ID null and ETable_ID set, ETable_Name "Orders"
      /// produces &lt;ETable_Name&gt; = 'Orders'. Only one branch writes, so the condition never
      /// combines two names.
      /// </summary>
      void __DD206951(object sender, Welroren.MDA.Base.IRecContext e, System.IO.TextWriter Response)
      {
         Welroren.MDA.Base.IRecContext __rec = Owner.CurrentRecord("Control", true);
         if (!__rec["Field_ID"].IsNull)
         {
            Response.Write("<Field_Name> = '");
            Response.Write(__rec["Field_Name"].AsString);
            Response.Write("'");
         }
         else if (!__rec["ETable_ID"].IsNull)
         {
            Response.Write("<ETable_Name> = '");
            Response.Write(__rec["ETable_Name"].AsString);
            Response.Write("'");
         }
         else if (!__rec["Function_ID"].IsNull)
         {
            Response.Write("<Function_Name> = '");
            Response.Write(__rec["Function_Name"].AsString);
            Response.Write("'");
         }
         else
         {
            Response.Write("<Control_Name> = '");
            Response.Write(__rec["Control_Name"].AsString);
            Response.Write("'");
         }
      }
      /// <summary>
      /// Writes a two-part condition: the command itself by ID, or a command with the same name
      /// whose AncestorEntity_ID equals this record's Entity_ID. With Command_ID 7, Command_Name
      /// "Save" and Entity_ID 3 the text is &lt;Command_ID&gt; = 7, a line break, then or
      /// (&lt;Command_Name&gt; = 'Save' and &lt;AncestorEntity_ID&gt; = 3).
      /// </summary>
      void __DD205716(object sender, Welroren.MDA.Base.IRecContext e, System.IO.TextWriter Response)
      {
         Welroren.MDA.Base.IRecContext __rec = Owner.CurrentRecord("mdCommand", true);
         Response.Write("<Command_ID> = ");
         Response.Write(__rec["Command_ID"].AsInt);
         Response.WriteLine("");
         Response.Write("or (<Command_Name> = '");
         Response.Write(__rec["Command_Name"].AsString);
         Response.Write("' and <AncestorEntity_ID> = ");
         Response.Write(__rec["Entity_ID"].AsInt);
         Response.Write(")");
      }
      /// <summary>
      /// Same shape as __DD205716, but it matches the name against &lt;Entity_ID&gt; and takes the
      /// number from the parent record's Ancestor_ID, so it looks up the command upward in the
      /// ancestor form's entity rather than down in its inheritors.
      /// </summary>
      void __DD205319(object sender, Welroren.MDA.Base.IRecContext e, System.IO.TextWriter Response)
      {
         Welroren.MDA.Base.IRecContext __rec = Owner.CurrentRecord("mdCommand", true);
         Response.Write("<Command_ID> = ");
         Response.Write(__rec["Command_ID"].AsInt);
         Response.WriteLine("");
         Response.Write("or (<Command_Name> = '");
         Response.Write(__rec["Command_Name"].AsString);
         Response.Write("' and <Entity_ID> = ");
         Response.Write(__rec.Parent["Ancestor_ID"].AsInt);
         Response.Write(")");
      }
      /// <summary>
      /// BeforeOpen for mdField_Helps. It picks the container control that new field controls would
      /// go under: the current control if its type is a container, else its parent. It then loads
      /// the fields of the container's entity table into the second form and marks each field that
      /// already has a control under that container.
      /// </summary>
      bool __DD315083(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         Welroren.MDA.Base.MDTable __control = Owner.Tables["Control"] as Welroren.MDA.Base.MDTable;
         int __form_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))["Form_ID"].AsInt;
         int __controltype_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))[@"ControlType_ID"].AsInt;
         int __control_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))[@"Control_ID"].AsInt;
         // For a non-container control the parent row is located by Control_ID in the same Control
         // table, and the parent's ID and type replace the current ones. The parent row must be
         // present, since index 0 is read without a length check.
         if (!global::Welroren.MDA.Base.ControlTypeDefine.GetByID(__controltype_id).IsContainer)
         {
            int __parent_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))[@"parent_ID"].AsInt;
            System.Data.DataRow[] __data = ((System.Data.DataTable)__control).Select(string.Format(@"Control_ID={0}", __parent_id));
            __control_id = Welroren.MDA.Utils.TConvert.ToInt(__data[0]["Control_ID"]);
            __controltype_id = Welroren.MDA.Utils.TConvert.ToInt(__data[0]["ControlType_ID"]);
         }
         // ETable_ID is read from the current control record, not from the parent chosen above.
         int __eTable_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))[@"ETable_ID"].AsInt;
         // Without an entity table there is no field list to show, so opening is cancelled with a
         // hint asking for a container control that has an entity table.
         if (__eTable_id <= 0)
         {
            global::Welroren.MDA.Core.HintService.HintInfo("请选择一项有实体表的容器控件进行操作");
            e.Cancel = true;
            return false;
         }
         int __entity_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))[@"Entity_ID"].AsInt;
         // The entity and entity-table pair is resolved to the underlying physical Table_ID, which
         // is the key the field list is filtered on.
         int __table_id = Welroren.MDA.Base.EntityTableDefine.GetByID(__entity_id, __eTable_id, true).Table.Table_ID;
         Welroren.MDA.Utils.TWhereInfo __qryInfo = new Welroren.MDA.Utils.TWhereInfo();
         __qryInfo.AddField("Table_ID", global::Welroren.MDA.Utils.TWhereOperator.Equal /* 0 */, __table_id);
         // The filter has to be assigned before ReQuery, because the rows marked below come from
         // that requery.
         e.SecondForm.Entity.MTable.QryInfo = __qryInfo;
         e.SecondForm.Entity.MTable.ReQuery();
         foreach (System.Data.DataRow __row in e.SecondForm.Entity.MTable.Rows)
         {
            int __field_id = Welroren.MDA.Utils.TConvert.ToInt(__row["Field_ID"]);
            // A control exists for this field when a row with the same Form_ID, container parent
            // and Field_ID is present; for form 5, container 40 and field 9 the filter is
            // Form_ID=5 and parent_ID=40 and Field_ID=9.
            System.Data.DataRow[] __rows = __control.Select(string.Format(@"Form_ID={0} and parent_ID={1} and Field_ID={2}", __form_id, __control_id, __field_id));
            if (__rows.Length > 0)
            {
               // isSelect and Existed start equal. The user edits only isSelect, so in AfterOpen a
               // row with isSelect true and Existed false is an addition, and one with isSelect
               // false and Existed true is a removal.
               __row["isSelect"] = true;
               __row["Existed"] = true;
            }
            else
            {
               __row["isSelect"] = false;
               __row["Existed"] = false;
            }
         }
         return true;
      }
      /// <summary>
      /// AfterOpen for mdField_Helps. It recomputes the same container as __DD315083 and applies
      /// the picker's ticks to the Control table: it adds a control for each newly ticked field and
      /// deletes the control of each unticked one that existed. Rows left unchanged cause no edits.
      /// </summary>
      bool __DD315104(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         Welroren.MDA.Base.MDTable __control = Owner.Tables["Control"] as Welroren.MDA.Base.MDTable;
         int __form_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))["Form_ID"].AsInt;
         int __eTable_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))[@"ETable_ID"].AsInt;
         int __controlType_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))["ControlType_ID"].AsInt;
         int __control_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))["Control_ID"].AsInt;
         // This container selection must stay in step with __DD315083, or Existed would refer to
         // controls under a different parent.
         if (!global::Welroren.MDA.Base.ControlTypeDefine.GetByID(__controlType_id).IsContainer)
         {
            int __parent_id = ((Welroren.MDA.Base.BaseRecContext)__control.CurrentRecord(true))["parent_ID"].AsInt;
            System.Data.DataRow[] __data = ((System.Data.DataTable)__control).Select(string.Format(@"Control_ID={0}", __parent_id));
            __control_id = Welroren.MDA.Utils.TConvert.ToInt(__data[0]["Control_ID"]);
            __controlType_id = Welroren.MDA.Utils.TConvert.ToInt(__data[0]["ControlType_ID"]);
         }
         foreach (System.Data.DataRow __row in e.SecondForm.Entity.MTable.Rows)
         {
            bool __isSelect = Welroren.MDA.Utils.TConvert.ToBoolean(__row["IsSelect"]);
            bool __Existed = Welroren.MDA.Utils.TConvert.ToBoolean(__row["Existed"]);
            int __table_id = Welroren.MDA.Utils.TConvert.ToInt(__row["Table_ID"]);
            int __field_id = Welroren.MDA.Utils.TConvert.ToInt(__row["Field_ID"]);
            int __field_no = Welroren.MDA.Utils.TConvert.ToInt(__row["Field_No"]);
            int __control_no = 0;
            // The next Control_No is the highest among the container's current children plus one.
            // It is recounted for every picker row, so rows added in earlier iterations are
            // counted. For children numbered 1, 2 and 5 the first new control gets 6 and the next
            // gets 7.
            System.Data.DataRow[] __datarows = __control.Select(string.Format(@"Form_ID={0} and parent_ID={1} ", __form_id, __control_id));
            foreach (System.Data.DataRow __rows in __datarows)
            {
               int __this_no = Welroren.MDA.Utils.TConvert.ToInt(__rows["Control_No"]);
               if (__this_no > __control_no)
                  __control_no = __this_no;
            }
            __control_no++;
            if (__isSelect)
            {
               if (!__Existed)
               {
                  // The new control's type is the default that the field's atom gives for the
                  // container's control type. Category is set to an empty string, and ETable_ID is
                  // copied from the record checked in BeforeOpen.
                  int __controlType_id_ = Welroren.MDA.Base.FieldDefine.GetByID(__table_id, __field_id, true).Atom.GetDefaultControlType(__controlType_id).ControlType_ID;
                  System.Data.DataRow __dataRow = __control.NewRow(true);
                  __dataRow["Form_ID"] = __form_id;
                  __dataRow["Parent_ID"] = __control_id;
                  __dataRow["ControlType_ID"] = __controlType_id_;
                  __dataRow["Category"] = "";
                  __dataRow["Control_No"] = __control_no;
                  __dataRow["ETable_ID"] = __eTable_id;
                  __dataRow["Field_ID"] = __field_id;
                  __dataRow["Field_No"] = __field_no;
                  __control.Rows.Add(__dataRow);
               }
            }
            else
            {
               if (__Existed)
               {
                  // Only the first row matching form, container and field is deleted; Existed
                  // guarantees at least one matched when the picker was filled.
                  System.Data.DataRow[] __drs = __control.Select(string.Format(@"Form_ID={0} and parent_ID={1} and Field_ID={2} ", __form_id, __control_id, __field_id));
                  __drs[0].Delete();
               }
            }
         }
         return true;
      }
      /// <summary>
      /// BeforeOpen for mdCommand_Helps. The form must have an ancestor, otherwise opening is
      /// cancelled with a hint. The second form's rows are rebuilt from the ancestor's command
      /// definitions, then each row is marked when a command with the same name is already in this
      /// form's Command table.
      /// </summary>
      bool __DD315837(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         System.Data.DataTable __Command = Owner.Tables["Command"];
         int __ancestor_id = ((Welroren.MDA.Base.BaseRecContext)base.Owner.MTable.CurrentRecord(true))["Ancestor_ID"].AsInt;
         if (__ancestor_id <= 0)
         {
            e.Cancel = true;
            Welroren.MDA.Core.HintService.HintInfo("此界面没有祖先。");
            return false;
         }
         // Close and then OpenEmpty give an empty master table, so the loop below is the only
         // source of rows.
         e.SecondForm.Entity.Close();
         e.SecondForm.Entity.MTable.OpenEmpty();
         // The ancestor's definition is refreshed before GetByID reads its Commands.
         Welroren.MDA.Base.FormDefine.Provider.Refresh(__ancestor_id);
         foreach (Welroren.MDA.Base.CommandDefine __commandDefine in Welroren.MDA.Base.FormDefine.GetByID(__ancestor_id).Commands)
         {
            System.Data.DataRow __dataRow = e.SecondForm.Entity.MTable.NewRow(true);
            __dataRow["Command_ID"] = __commandDefine.Command_ID;
            __dataRow["Form_ID"] = __commandDefine.Form_ID;
            __dataRow["Command_No"] = __commandDefine.Command_No;
            __dataRow["Command_Name"] = __commandDefine.Command_Name;
            __dataRow["Command_Title"] = __commandDefine.Command_Title;
            __dataRow["CommandType_ID"] = __commandDefine.CommandType_ID;
            __dataRow["Parent_ID"] = __commandDefine.Parent_ID;
            __dataRow["IsSeperate"] = __commandDefine.IsSeperate;
            __dataRow["HasChecking"] = __commandDefine.HasChecking;
            __dataRow["Icon_ID"] = __commandDefine.Icon_ID;
            __dataRow["IsOnMenu"] = __commandDefine.IsOnMenu;
            __dataRow["Class_Id"] = __commandDefine.Class_ID;
            __dataRow["IsCtrlDown"] = __commandDefine.IsCtrlDown;
            __dataRow["IsAltDown"] = __commandDefine.IsAltDown;
            __dataRow["IsShiftDown"] = __commandDefine.IsShiftDown;
            __dataRow["ShortCutChar"] = __commandDefine.ShortCutChar;
            __dataRow["IsActive"] = __commandDefine.IsActive;
            __dataRow["HintText"] = __commandDefine.HintText;
            // ToOverrided is always false on these copied rows; every other column mirrors the
            // ancestor's definition.
            __dataRow["ToOverrided"] = false;
            __dataRow["LinkCommand_ID"] = __commandDefine.LinkCommand_ID;            
            e.SecondForm.Entity.MTable.Rows.Add(__dataRow);
         }
         System.Collections.Generic.List<string> __Command_Name = new System.Collections.Generic.List<string>();
         // Select() with no filter returns every row, so the match below is by name alone,
         // regardless of parent or Form_ID.
         foreach (System.Data.DataRow __dataRow in __Command.Select())
         {
            __Command_Name.Add(Welroren.MDA.Utils.TConvert.ToString(__dataRow["Command_Name"]));
         }
         foreach (System.Data.DataRow __dataRow in e.SecondForm.Entity.MTable.Rows)
         {
            string __command_name = Welroren.MDA.Utils.TConvert.ToString(__dataRow["Command_Name"]);
            if (__Command_Name.Contains(__command_name))
            {
               __dataRow["isSelect"] = true;
               __dataRow["Existed"] = true;
            }
            else
            {
               __dataRow["isSelect"] = false;
               __dataRow["Existed"] = false;
            }
         }
         return true;
      }
      /// <summary>
      /// AfterOpen for mdCommand_Helps. Command IDs in the picker belong to the ancestor form, so a
      /// new command's parent is found by the parent's name in this form's Command table, not by
      /// ID. Unticked commands that existed are deleted, and their children are moved to the top
      /// level.
      /// </summary>
      bool __DD315851(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         Welroren.MDA.Base.MDTable __command = Owner.Tables["Command"] as Welroren.MDA.Base.MDTable;
         Welroren.MDA.Base.MDTable __commandDefine = e.SecondForm.Entity.MTable;
         int __form_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))["Form_ID"].AsInt;
         foreach (System.Data.DataRow __row in __commandDefine.Rows)
         {
            bool __isSelect = Welroren.MDA.Utils.TConvert.ToBoolean(__row["IsSelect"]);
            bool __Existed = Welroren.MDA.Utils.TConvert.ToBoolean(__row["Existed"]);
            int __CommandType_ID = Welroren.MDA.Utils.TConvert.ToInt(__row["CommandType_ID"]);
            string __command_name = Welroren.MDA.Utils.TConvert.ToString(__row["Command_Name"]);
            int __parent_id = Welroren.MDA.Utils.TConvert.ToInt(__row["Parent_ID"]);
            string __parent_command_name = string.Empty;
            // The parent's name is taken from the picker rows, which hold the ancestor's commands
            // with the ancestor's IDs.
            if (__parent_id > 0)
            {
               System.Data.DataRow[] __parentrows = __commandDefine.Select(string.Format(@"Command_ID={0}", __parent_id));
               if ((__parentrows != null) && (__parentrows.Length > 0))
                  __parent_command_name = Welroren.MDA.Utils.TConvert.ToString(__parentrows[0]["Command_Name"]);
            }
            if (__isSelect)
            {
               if (!__Existed)
               {
                  int __parent_id_ = 0;
                  // With no parent name the filter becomes Command_Name='', and the parent stays 0
                  // unless some row has an empty name.
                  System.Data.DataRow[] __datarows = __command.Select(string.Format(@"Command_Name='{0}'", __parent_command_name));
                  if (__datarows.Length > 0)
                     __parent_id_ = Welroren.MDA.Utils.TConvert.ToInt(__datarows[0]["Command_ID"]);
                  System.Data.DataRow __dataRow = __command.NewRow(true);
                  // The lines after this copy replace ID, parent, type, form and number, so none
                  // of those keep the ancestor's values.
                  Welroren.MDA.Base.TTableHelper.AssignSameFields(__dataRow, __row, false);                  
                  __dataRow["Command_ID"] = base.Owner.GetNextID();
                  __dataRow["Parent_ID"] = __parent_id_;
                  __dataRow["CommandType_ID"] = __CommandType_ID;
                  __dataRow["Form_ID"] = __form_id;
                  int __command_no = 0;
                  // Numbering counts siblings under the resolved parent in this form; for siblings
                  // numbered 1 to 4 the new command gets 5.
                  System.Data.DataRow[] __rows = __command.Select(string.Format(@"Form_ID={0} and Parent_ID={1} ", __form_id, __parent_id_));
                  foreach (System.Data.DataRow __rowsTemp in __rows)
                  {
                     int __control_no = Welroren.MDA.Utils.TConvert.ToInt(__rowsTemp["Command_No"]);
                     if (__control_no > __command_no)
                        __command_no = __control_no;
                  }
                  __command_no++;
                  __dataRow["Command_No"] = __command_no;
                  __command.Rows.Add(__dataRow);
               }
            }
            else
            {
               if (__Existed)
               {                  
                  int __parent_id_ = Welroren.MDA.Utils.TConvert.ToInt(__row["Parent_ID"]);
                  string __parent_command_name_ = string.Empty;
                  if (__parent_id_ > 0)
                  {                     
                     System.Data.DataRow[] __parentrows = __commandDefine.Select(string.Format(@"Command_ID={0}", __parent_id_));
                     if ((__parentrows != null) && (__parentrows.Length > 0))
                        __parent_command_name_ = Welroren.MDA.Utils.TConvert.ToString(__parentrows[0]["Command_Name"]);   
                  }
                  // The existing command is found by name across the whole table to read its
                  // Parent_ID. Existed means such a name was present when the picker was filled,
                  // so index 0 is read without a length check.
                  System.Data.DataRow[] __datarows = __command.Select(string.Format(@"Command_Name='{0}'", __command_name));
                  int __Parent_ID = Welroren.MDA.Utils.TConvert.ToInt(__datarows[0]["Parent_ID"]);
                  int __command_id = 0;
                  // A top-level command is matched by form and name only, while a nested one must
                  // also match its parent, which picks the intended row when names repeat under
                  // different parents.
                  if (__Parent_ID > 0)
                  {
                     System.Data.DataRow[] __drs = __command.Select(string.Format(@"Form_ID={0} and Parent_ID={1} and Command_Name='{2}' ", __form_id, __Parent_ID, __command_name));
                     __command_id = Welroren.MDA.Utils.TConvert.ToInt(__drs[0]["Command_ID"]);
                     __drs[0].Delete();
                  }
                  else
                  {
                     System.Data.DataRow[] __drs = __command.Select(string.Format(@"Form_ID={0}  and Command_Name='{1}' ", __form_id,__command_name));
                     __command_id = Welroren.MDA.Utils.TConvert.ToInt(__drs[0]["Command_ID"]);
                     __drs[0].Delete();
                  }
                  // Children of the deleted command are kept and set to Parent_ID 0, which lifts
                  // them to the top level rather than leaving them pointing at a deleted row.
                  System.Data.DataRow[] __rows = __command.Select(string.Format(@"Form_ID={0} and Parent_ID={1}", __form_id, __command_id));
                  foreach (System.Data.DataRow __Command in __rows)
                  {
                     __Command["Parent_ID"] = 0;
                  }                  
               }
            }
         }
         return true;
      }
      /// <summary>
      /// BeforeOpen for mdControl_Helps, built like __DD315837 but for controls: it requires an
      /// ancestor, rebuilds the picker rows from the ancestor's control definitions, and marks
      /// those whose Control_Name already appears in this form's Control table.
      /// </summary>
      bool __DD316569(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         // Stops in the debugger when CanDebug(0) returns true.
         if (CanDebug(0))
            System.Diagnostics.Debugger.Break();
         System.Data.DataTable __control = Owner.Tables["Control"];
         int __ancestor_id = ((Welroren.MDA.Base.BaseRecContext)base.Owner.MTable.CurrentRecord(true))["Ancestor_ID"].AsInt;
         if (__ancestor_id <= 0)
         {
            e.Cancel = true;
            Welroren.MDA.Core.HintService.HintInfo("此界面没有祖先。");
            return false;
         }         
         e.SecondForm.Entity.MTable.OpenEmpty();
         Welroren.MDA.Base.FormDefine.Provider.Refresh(__ancestor_id);
         // The loop variable holds a ControlDefine even though it is named __commandDefine.
         foreach (Welroren.MDA.Base.ControlDefine __commandDefine in Welroren.MDA.Base.FormDefine.GetByID(__ancestor_id).Controls)
         {
            System.Data.DataRow __dataRow = e.SecondForm.Entity.MTable.NewRow(true);
            __dataRow["Parent_ID"] = __commandDefine.Parent_ID;
            __dataRow["Control_ID"] = __commandDefine.Control_ID;
            __dataRow["Form_ID"] = __commandDefine.Form_ID;
            __dataRow["Control_No"] = __commandDefine.Control_No;
            __dataRow["Control_Name"] = __commandDefine.Control_Name;
            __dataRow["Control_Title"] = __commandDefine.Control_Title;
            __dataRow["ControlType_ID"] = __commandDefine.ControlType_ID;
            __dataRow["Props"] = __commandDefine.Props;
            __dataRow["IsNative"] = __commandDefine.IsNative;
            __dataRow["ETable_ID"] = __commandDefine.ETable_ID;
            __dataRow["Field_id"] = __commandDefine.Field_ID;
            __dataRow["IsActive"] = __commandDefine.IsActive;
            __dataRow["HintText"] = __commandDefine.HintText;
            __dataRow["Command_ID"] = __commandDefine.Command_ID;
            e.SecondForm.Entity.MTable.Rows.Add(__dataRow);
         }
         System.Collections.Generic.List<string> __Control_Name = new System.Collections.Generic.List<string>();
         // As with commands, matching is by Control_Name over every row of the Control table.
         foreach (System.Data.DataRow __dataRow in __control.Select())
         {
            __Control_Name.Add(Welroren.MDA.Utils.TConvert.ToString(__dataRow["Control_Name"]));
            
         }
         foreach (System.Data.DataRow __dataRow in e.SecondForm.Entity.MTable.Rows)
         {
            string __control_name = Welroren.MDA.Utils.TConvert.ToString(__dataRow["Control_Name"]);
            if (__Control_Name.Contains(__control_name))
            {
               __dataRow["isSelect"] = true;
               __dataRow["Existed"] = true;
            }
            else
            {
               __dataRow["isSelect"] = false;
               __dataRow["Existed"] = false;
            }
         }
         return true;
      }
      /// <summary>
      /// AfterOpen for mdControl_Helps, built like __DD315851 but for controls. It resolves the
      /// parent of each new control by the parent's name, numbers the control among its siblings,
      /// and deletes unticked existing controls after moving their children to the top level.
      /// </summary>
      bool __DD316654(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         if (CanDebug(0))
            System.Diagnostics.Debugger.Break();
         Welroren.MDA.Base.MDTable __control = Owner.Tables["Control"] as Welroren.MDA.Base.MDTable;
         Welroren.MDA.Base.MDTable __controlDefine = e.SecondForm.Entity.MTable;
         int __form_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))["Form_ID"].AsInt;
         foreach (System.Data.DataRow __row in __controlDefine.Rows)
         {
            bool __isSelect = Welroren.MDA.Utils.TConvert.ToBoolean(__row["IsSelect"]);
            bool __Existed = Welroren.MDA.Utils.TConvert.ToBoolean(__row["Existed"]);
            int __ControlType_ID = Welroren.MDA.Utils.TConvert.ToInt(__row["ControlType_ID"]);            
            string __control_name = Welroren.MDA.Utils.TConvert.ToString(__row["Control_Name"]);
            int __parent_id = Welroren.MDA.Utils.TConvert.ToInt(__row["Parent_ID"]);
            string __parent_command_name = string.Empty;
            if (__parent_id > 0)
            {
               System.Data.DataRow[] __parentrows = __controlDefine.Select(string.Format(@"Control_ID={0}", __parent_id));
               if ((__parentrows != null) && (__parentrows.Length > 0))
                  __parent_command_name = Welroren.MDA.Utils.TConvert.ToString(__parentrows[0]["Control_Name"]);
            }
            if (__isSelect)
            {
               if (!__Existed)
               {
                  int __parent_id_ = 0;
                  System.Data.DataRow[] __datarows = __control.Select(string.Format(@"Control_Name='{0}'", __parent_command_name));
                  if (__datarows.Length > 0)
                     __parent_id_ = Welroren.MDA.Utils.TConvert.ToInt(__datarows[0]["Control_ID"]);
                  System.Data.DataRow __dataRow = __control.NewRow(true);
                  Welroren.MDA.Base.TTableHelper.AssignSameFields(__dataRow, __row, false);                  
                  __dataRow["ControlType_ID"] = __ControlType_ID;
                  __dataRow["Form_ID"] = __form_id;
                  // Parent_ID is written only when a parent was found. Control_No is still counted
                  // among siblings under __parent_id_, which is 0 in that case.
                  if (__datarows.Length > 0)
                     __dataRow["Parent_ID"] = Welroren.MDA.Utils.TConvert.ToInt(__datarows[0]["Control_ID"]);
                  __dataRow["Control_ID"] = base.Owner.GetNextID();
                  int __command_no = 0;
                  System.Data.DataRow[] __rows = __control.Select(string.Format(@"Form_ID={0} and Parent_ID={1} ", __form_id, __parent_id_));
                  foreach (System.Data.DataRow __rowsTemp in __rows)
                  {
                     int __Control_No = Welroren.MDA.Utils.TConvert.ToInt(__rowsTemp["Control_No"]);
                     if (__Control_No > __command_no)
                        __command_no = __Control_No;
                  }
                  __command_no++;
                  __dataRow["Control_No"] = __command_no;
                  __control.Rows.Add(__dataRow);
               }
            }
            else
            {
               if (__Existed)
               {
                  int __parent_id_ = Welroren.MDA.Utils.TConvert.ToInt(__row["Parent_ID"]);
                  string __parent_command_name_ = string.Empty;
                  if (__parent_id_ > 0)
                  {
                     System.Data.DataRow[] __parentrows = __controlDefine.Select(string.Format(@"Control_ID={0}", __parent_id_));
                     if ((__parentrows != null) && (__parentrows.Length > 0))
                        __parent_command_name_ = Welroren.MDA.Utils.TConvert.ToString(__parentrows[0]["Control_Name"]);
                  }
                  // The control is found by name to read its Parent_ID, which decides whether the
                  // delete below also filters on parent.
                  System.Data.DataRow[] __datarows = __control.Select(string.Format(@"Control_Name='{0}'", __control_name));
                  int __Parent_ID = Welroren.MDA.Utils.TConvert.ToInt(__datarows[0]["Parent_ID"]);
                  int __ControlType_ids = 0;
                  if (__Parent_ID > 0)
                  {
                     System.Data.DataRow[] __drs = __control.Select(string.Format(@"Form_ID={0} and Parent_ID={1} and Control_Name='{2}' ", __form_id, __Parent_ID, __control_name));
                     // __ControlType_ids receives the deleted control's Control_ID, not a type,
                     // and that ID is used below to find its children.
                     __ControlType_ids = Welroren.MDA.Utils.TConvert.ToInt(__drs[0]["Control_ID"]);
                     __drs[0].Delete();
                  }
                  else
                  {
                     System.Data.DataRow[] __drs = __control.Select(string.Format(@"Form_ID={0}  and Control_Name='{1}' ", __form_id, __control_name));
                     __ControlType_ids = Welroren.MDA.Utils.TConvert.ToInt(__drs[0]["Control_ID"]);
                     __drs[0].Delete();
                  }
                  System.Data.DataRow[] __rows = __control.Select(string.Format(@"Form_ID={0} and Parent_ID={1}", __form_id, __ControlType_ids));
                  foreach (System.Data.DataRow __Control in __rows)
                  {
                     __Control["Parent_ID"] = 0;
                  }
               }
            }
         }
         return true;
      }
      /// <summary>
      /// BeforeOpen for mdFunction_Helps. It finds the command that new menu items would go under:
      /// the current command if its type is a container, else its parent ID. It then loads the
      /// entity's functions and marks each function that already has a command under that parent.
      /// </summary>
      bool __DD328081(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         Welroren.MDA.Base.MDTable __command = Owner.Tables["Command"] as Welroren.MDA.Base.MDTable;
         int __form_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))["Form_ID"].AsInt;
         int __commandType_id = ((Welroren.MDA.Base.BaseRecContext)__command.CurrentRecord(true))[@"CommandType_ID"].AsInt;
         int __command_id = ((Welroren.MDA.Base.BaseRecContext)__command.CurrentRecord(true))[@"Command_ID"].AsInt;
         if (!global::Welroren.MDA.Base.CommandTypeDefine.GetByID(__commandType_id).IsContainer)
         {
            int __parent_id = ((Welroren.MDA.Base.BaseRecContext)__command.CurrentRecord(true))[@"parent_ID"].AsInt;
            System.Data.DataRow[] __data = ((System.Data.DataTable)__command).Select(string.Format(@"Command_ID={0}", __parent_id));
            // The parent's ID is taken even when no row matches it; only the type update depends
            // on the row being found.
            __command_id = __parent_id;
            if (__data.Length > 0)
               __commandType_id = Welroren.MDA.Utils.TConvert.ToInt(__data[0]["CommandType_ID"]);
         }
         // CommandType_ID is read again from the current command, not from the parent chosen
         // above. A value of 0 or less cancels the open with a hint asking for a menu item.
         int __TCommandType_id = ((Welroren.MDA.Base.BaseRecContext)__command.CurrentRecord(true))[@"CommandType_ID"].AsInt;
         if (__TCommandType_id <= 0)
         {
            global::Welroren.MDA.Core.HintService.HintInfo("请选择一个菜单项进行操作");
            e.Cancel = true;
            return false;
         }
         int __entity_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))[@"Entity_ID"].AsInt;         
         Welroren.MDA.Utils.TWhereInfo __qryInfo = new Welroren.MDA.Utils.TWhereInfo();
         __qryInfo.AddField("Entity_ID", global::Welroren.MDA.Utils.TWhereOperator.Equal /* 0 */, __entity_id);
         // The function list is opened filtered to the owner's Entity_ID, so only functions of the
         // entity being edited are offered.
         e.SecondForm.Entity.Open(__qryInfo);
         foreach (System.Data.DataRow __row in e.SecondForm.Entity.MTable.Rows)
         {
            int __function_id = Welroren.MDA.Utils.TConvert.ToInt(__row["Function_ID"]);
            // A function counts as existing when a command under the chosen parent in this form
            // carries its Function_ID.
            System.Data.DataRow[] __rows = __command.Select(string.Format(@"Form_ID={0} and parent_ID={1} and Function_ID={2}", __form_id, __command_id, __function_id));
            if (__rows.Length > 0)
            {
               __row["isSelect"] = true;
               __row["Existed"] = true;
            }
            else
            {
               __row["isSelect"] = false;
               __row["Existed"] = false;
            }
         }
         return true;
      }

      /// <summary>
      /// AfterOpen for mdFunction_Helps. It recomputes the same parent command as __DD328081, adds
      /// a ButtonItem command for each newly ticked function, and deletes the command of each
      /// unticked function that existed.
      /// </summary>
      bool __DD328083(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
      {
         Welroren.MDA.Base.MDTable __command = Owner.Tables["Command"] as Welroren.MDA.Base.MDTable;
         int __form_id = ((Welroren.MDA.Base.BaseRecContext)(Owner.MTable.CurrentRecord(true)))["Form_ID"].AsInt;
         int __commandType_id = ((Welroren.MDA.Base.BaseRecContext)__command.CurrentRecord(true))[@"CommandType_ID"].AsInt;
         int __command_id = ((Welroren.MDA.Base.BaseRecContext)__command.CurrentRecord(true))[@"Command_ID"].AsInt;
         if (!global::Welroren.MDA.Base.CommandTypeDefine.GetByID(__commandType_id).IsContainer)
         {
            int __parent_id = ((Welroren.MDA.Base.BaseRecContext)__command.CurrentRecord(true))[@"parent_ID"].AsInt;
            System.Data.DataRow[] __data = ((System.Data.DataTable)__command).Select(string.Format(@"Command_ID={0}", __parent_id));
            __command_id = __parent_id;
            if (__data.Length > 0)
            __commandType_id = Welroren.MDA.Utils.TConvert.ToInt(__data[0]["CommandType_ID"]);            
         }
         foreach (System.Data.DataRow __row in e.SecondForm.Entity.MTable.Rows)
         {
            bool __isSelect = Welroren.MDA.Utils.TConvert.ToBoolean(__row["IsSelect"]);
            bool __Existed = Welroren.MDA.Utils.TConvert.ToBoolean(__row["Existed"]);
            int __function_id = Welroren.MDA.Utils.TConvert.ToInt(__row["Function_ID"]);
            string __function_name = Welroren.MDA.Utils.TConvert.ToString(__row["Function_Name"]);
            string __function_title = Welroren.MDA.Utils.TConvert.ToString(__row["Function_Title"]);
            int __command_no = 0;
            // The next Command_No is the highest among the parent's current children plus one,
            // recounted per row; for children numbered 1 and 3 the first new item gets 4 and the
            // next gets 5.
            System.Data.DataRow[] __datarows = __command.Select(string.Format(@"Form_ID={0} and parent_ID={1} ", __form_id, __command_id));
            foreach (System.Data.DataRow __rows in __datarows)
            {
               int __this_no = Welroren.MDA.Utils.TConvert.ToInt(__rows["Command_No"]);
               if (__this_no > __command_no)
                  __command_no = __this_no;
            }
            __command_no++;
            if (__isSelect)
            {
               if (!__Existed)
               {
                  // Every added menu item gets the CommandType_ID looked up by the name
                  // ButtonItem, and takes its Command_Name and Command_Title from the function's
                  // name and title.
                  int __CommandType_id_ = Welroren.MDA.Base.CommandTypeDefine.GetByName("ButtonItem",true).CommandType_ID;
                  System.Data.DataRow __dataRow = __command.NewRow(true);
                  __dataRow["Parent_ID"] = __command_id;
                  __dataRow["Command_ID"] = base.Owner.GetNextID();
                  __dataRow["CommandType_ID"] = __CommandType_id_;
                  __dataRow["Form_ID"] = __form_id;
                  __dataRow["Command_No"] = __command_no;
                  __dataRow["Command_Name"] = __function_name;
                  __dataRow["Command_Title"] = __function_title;
                  __dataRow["Function_ID"] = __function_id;
                  __command.Rows.Add(__dataRow);
               }
            }
            else
            {
               if (__Existed)
               {
                  // Only the first command under this parent with the function's ID is deleted.
                  System.Data.DataRow[] __drs = __command.Select(string.Format(@"Form_ID={0} and parent_ID={1} and Function_ID={2} ", __form_id, __command_id, __function_id));
                  __drs[0].Delete();
               }
            }
         }
         return true;
      }
   }
}
