/*
 * Copies each row of a reader into a new T by setting every public property whose name matches a
 * column name exactly (case-sensitive), skipping unmatched columns and DBNull values, which leave
 * the property unchanged. Values go to SetValue uncast, so the column's CLR type must fit the
 * property type or the call throws.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;

namespace Welroren.MDA.Utils
{
    public class DbReaderToBusiness
    {
        /// <summary>
        /// 把datareader直接转换为对象列表。
        /// </summary>
        /// <remarks>
        /// datareader中的字段名称与Business对象中的属性名name相同，可以自动转换。
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="Reader"></param>
        /// <returns></returns>
        public static IList<T> DbReaderToBusinessObject<T>(IDataReader Reader) where T:new()
        {
            List<T> BoList = new List<T>();
            while (Reader.Read())
            {
                T t = new T();
                Type Tp = t.GetType();
                for (int i = 0; i < Reader.FieldCount; i++)
                {
                    String FieldName = Reader.GetName(i);
                    PropertyInfo Prop = Tp.GetProperty(FieldName);
                    if (Prop != null && !Reader.IsDBNull(i))
                        Prop.SetValue(t, Reader[i], null);
                }
                BoList.Add(t);
            }
            return BoList;
        }

    }
}
