/*
 * Formats integers as titles by looking each value up through DataService.GetTitle with the
 * TableDefine set in Define. The class acts as its own format provider and custom formatter.
 */
using System;

namespace Welroren.MDA.Base
{
	public class Int2TitleFormatter : IFormatProvider, System.ICustomFormatter
	{
		public object GetFormat(Type type) {
			// Returning itself for int and DBNull as well as ICustomFormatter lets callers request
			// it with either value type.
			if(type == typeof(System.ICustomFormatter)) return this;
			else if(type == typeof(int))		return this;
			else if(type==typeof(DBNull)) return this;
			else						return null;
        }

		public string Format(string format, object arg, IFormatProvider formatProvider) {
			Int2TitleFormatter f = formatProvider as Int2TitleFormatter;
			// Falls back to ToString for DBNull, or when the provider is not an Int2TitleFormatter
			// and so has no Define.
			if(f==null || arg is DBNull) return arg.ToString();
			// The cast requires a boxed int, so any other value type throws InvalidCastException.
			int value = (int)arg;
			if(format==null) {
				return DataService.GetTitle(f.Define,null,value,null);
            } else {
  				return DataService.GetTitle(f.Define,null,value,null);
            }
        }
		TableDefine definition;
		public TableDefine Define {
			get { return this.definition; }
			set { this.definition = value; }
		}
	}
}
