using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Reflection.Emit;

namespace Welroren.MDA.Utils
{
    public class BusinessSetter
    {
        private static string[] GetFields(string tableName)
        {
            string[] fieldNames = new string[]
			{
				"Index_ID",
				"Table_ID",
				"Index_Name",
				"Field_Names",
				"IsUnique"
			};
            return fieldNames;
        }

        public static FillBusinessObject<T> GetFillMethod<T>(string tableName)
            where T : new()
        {
            Type type = typeof(T);
            Type[] paramTypes = new Type[] { typeof(IDataReader) };
            DynamicMethod meth = new DynamicMethod("", type, paramTypes, type);
            ILGenerator il = meth.GetILGenerator();
            MethodInfo getItem = typeof(IDataRecord).GetMethod("get_Item", new Type[] { typeof(String) });
            ConstructorInfo ci = type.GetConstructor(new Type[] { });
            il.DeclareLocal(type);
            il.Emit(OpCodes.Newobj, ci);
            il.Emit(OpCodes.Stloc_0);

            string[] pis = GetFields(tableName);
            foreach (string pi in pis)
            {
                PropertyInfo pri = type.GetProperty(pi);
                MethodInfo setPropMethod = pri.GetSetMethod();

                il.Emit(OpCodes.Ldloc_0);
                // push the reader
                il.Emit(OpCodes.Ldarg_0);
                // push literal string onto the IL stack
                il.Emit(OpCodes.Ldstr, pi);
                // call the instance method
                il.Emit(OpCodes.Callvirt, getItem);
                // cast the value to the property type; reference types result in null if the cast isn't valid, value types are unboxed
                if (pri.PropertyType.IsValueType)
                    il.Emit(OpCodes.Unbox_Any, pri.PropertyType);
                else
                    il.Emit(OpCodes.Isinst, pri.PropertyType);// Cast to correct Type
                il.Emit(OpCodes.Callvirt, setPropMethod);
            }
            il.Emit(OpCodes.Ldloc_0);
            // return the last thing that was in the IL stack
            il.Emit(OpCodes.Ret);
            return (FillBusinessObject<T>)meth.CreateDelegate(typeof(FillBusinessObject<T>));
        }
    }
}
