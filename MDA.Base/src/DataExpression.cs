/*
 * Wraps the framework's internal System.Data.DataExpression type, which cannot be called directly,
 * so it is reached through reflection. The type, its constructor and its Evaluate method are
 * looked up once and cached in static fields shared by all instances. Each instance holds one
 * internal expression object that is built from a table, an expression string and a result type.
 * Evaluate then computes that expression against a given row version.
 */
using System;
using System.Reflection;
using System.Data;
using Welroren.MDA.Utils;

/*
 * DataExpression类中定义的方法都是internal的，只能由内部类直接调用
 * 因此，采用Reflection方案，动态调用方法
 * 
 * */

namespace Welroren.MDA.Base
{
	public sealed class DataExpression
	{
		#region 定义内部类，方便以后的维护
		private static Type _ObjType = null;
		private static ConstructorInfo _Method_DataExpression = null;
		private static MethodInfo _Method_Evaluate = null;
		private static Type ObjType
		{
			get
			{
				if (_ObjType == null)
				{
					Type sample = typeof(DataTable);
					// Looked up in the assembly that holds DataTable; passing true makes GetType
					// throw rather than return null if the type is absent.
					_ObjType = sample.Assembly.GetType("System.Data.DataExpression", true);
				}
				return _ObjType;
			}
		} 
		#endregion

		private object _obj = null;

		public DataExpression(DataTable table, string expression, Type type)
		{
			if (_Method_DataExpression == null)
			{
				// NonPublic is needed because the constructor is not public.
				_Method_DataExpression = ObjType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(DataTable), typeof(string), typeof(Type) }, null);
			}

			_obj = _Method_DataExpression.Invoke(new object[] { table, expression, type });
		}

		public object Evaluate(DataRow row, DataRowVersion version)
		{
			if (_Method_Evaluate == null)
			{
				// Static is included in the flags so the lookup succeeds whether Evaluate is an
				// instance or a static method.
				_Method_Evaluate = ObjType.GetMethod("Evaluate", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, CallingConventions.Any, new Type[] { typeof(DataRow), typeof(DataRowVersion) }, null);

			}
			try
			{
				// Reflection wraps any exception raised inside Evaluate in a
				// TargetInvocationException, and that wrapper is what reaches the catch.
				return _Method_Evaluate.Invoke(_obj, new object[] { row, version });
			}
			catch (Exception err)
			{
				throw err;
			}
		}

	}
}
