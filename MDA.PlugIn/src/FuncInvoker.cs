/*
 * Calls a named function through AppEnv.Current when a boolean condition holds for an entity
 * update, passing arguments built from paired name and value expressions. FuncInvokerForEntity
 * holds the settings as properties, builds a FuncInvokeExpr from them in Activate, and on each
 * DoExecute passes the update context and its Errors to that expression. Activate must run before
 * DoExecute, because Invoker stays null until then.
 */
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
namespace Welroren.MDA.PlugIn
{
    internal class FuncInvokeExpr<T>
    {
        public IExpr<bool, T> Condition { get ; set; }

        public string FuncFullName { get; set; }
        public string[] ArgsName;
        public Welroren.MDA.Base.IExpr<object, T>[] Values;
        public int DelayMillisecond{ get ; set ; }

        public Welroren.MDA.Base.AJAXTypeCode AjaxType { get ; set; }

        public Welroren.MDA.Base.FuncInvokeOption Options { get ; set; }

        public FuncInvokeExpr(
            IExpr<bool, T> Condition,
            string FuncFullName, 
            string[] ArgsName, 
            Welroren.MDA.Base.IExpr<object, T>[] Values, 
            Welroren.MDA.Base.AJAXTypeCode AjaxType,
            int DelayMillisecond,
            Welroren.MDA.Base.FuncInvokeOption Options)
        {
            // ArgsName and Values are parallel arrays matched by index, so unequal lengths are
            // rejected here.
            if (ArgsName.Length != Values.Length)
                throw new MDAException("args error");
            this.Condition = Condition;
            this.FuncFullName = FuncFullName;
            this.ArgsName = ArgsName;
            this.Values = Values;
            this.AjaxType = AjaxType;
            this.DelayMillisecond = DelayMillisecond;
            this.Options = Options;
        }

        public bool GetValue(object sender, T e, Welroren.MDA.Core.TDataError Errors)
        {
            // A false condition skips the call entirely and returns false.
            if (!this.Condition.GetValue(sender, e)) return false;
            Dictionary<string, object> args = new Dictionary<string, object>();
            for (int i = 0; i <ArgsName.Length; i++)
            {
                // Entries with an empty name or a null value expression are left out of args
                // rather than passed as null, and a repeated name keeps the value from its later
                // index.
                if (string.IsNullOrEmpty(ArgsName[i])) 
                    continue;
                if (this.Values[i] == null) continue;
                object value = this.Values[i].GetValue(sender , e);
                args[ArgsName[i]] = value;
            }
            Welroren.MDA.Base.AppEnv.Current.InvokeFunc(
                this.FuncFullName, args, AjaxType ,DelayMillisecond ,  ref Errors,Options);
            // The result reports failure, not invocation: a FatalCount of 0 after the call gives
            // false, and 1 or more gives true.
            return Errors.FatalCount > 0;
        }
    }

    public class FuncInvokerForEntity : BaseEntityServerExecutor,
        Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDEntityServer>
    {
        public FuncInvokerForEntity(Welroren.MDA.Base.MDEntityServer owner)
            :base(owner )
        {
        }

        internal FuncInvokeExpr<Welroren.MDA.Base.EntityUpdateContext> Invoker { get; private set; }
       
        public Welroren.MDA.Base.IExpr<bool, Welroren.MDA.Base.EntityUpdateContext> Condition { get; set; }


        public string FuncFullName { get; set; }

        public string[] ArgNames { get; set; }


        public Welroren.MDA.Base.IExpr<object, Welroren.MDA.Base.EntityUpdateContext>[] ArgValues { get; set; }

        public Welroren.MDA.Base.AJAXTypeCode AJAXType { get; set; }


        public int DelayMilliseconds { get; set; }

        public Welroren.MDA.Base.FuncInvokeOption InvokeOptions { get; set; }

        protected override void Activate()
        {
            // Settings are read once here, so later assignments to these properties have no effect
            // until Activate runs again.
            this.Invoker = new FuncInvokeExpr<Welroren.MDA.Base.EntityUpdateContext>(
                this.Condition, this.FuncFullName, this.ArgNames, this.ArgValues,this.AJAXType , 
                DelayMilliseconds , InvokeOptions);
            base.Activate();
        }

        protected override void DoExecute(object sender, Welroren.MDA.Base.EntityUpdateContext e)
        {
            // The result is discarded, so callers see failures only through e.Errors.
            Invoker.GetValue(sender, e, e.Errors);
        }

    }




}
