/*
 * Adapts a record-context string expression into a function-context one: each evaluation asks the
 * owner for the named table's current record and evaluates the wrapped expression against it.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
   public class FuncArgsTemplateProxy : IExpr<string, FunctionContext>
    {
      public IExpr<string, IRecContext> MsgExpr{get;private set;}
      public MDEntityClient  Owner{get;set;}
      public string TableName{get;private set;}
      public FuncArgsTemplateProxy(IExpr<string, IRecContext> MsgExpr, MDEntityClient Owner, string TableName)
       {
            this.MsgExpr = MsgExpr;
            this.Owner = Owner;
            this.TableName = TableName;
       }
      public string GetValue(object sender, FunctionContext e)
        {
            // The record is fetched on every call and the FunctionContext is ignored, so results
            // follow whichever record is current.
            IRecContext rec = Owner.CurrentRecord(TableName, true);
            return MsgExpr.GetValue(sender, rec);
        }
      /// <summary>
      /// Related fields and constness come straight from the wrapped expression.
      /// </summary>
      public List<string> RelFields { get { return MsgExpr.RelFields; } }
      public Type GetValueType()  { return typeof(string); } 
      
      public bool IsConst
        {
            get { return MsgExpr.IsConst; }
        }
     }
     
}
