/*
 * Holds one code-completion entry (a name with its type, level, owning table, referenced table and
 * parent name) and a collection of such entries. The collection treats two entries as the same
 * when level, name, table name and Type all match. Its lookup, removal and containment checks all
 * go through that one linear scan, so caption, assembly name, namespace, referenced table and
 * parent name never affect equality.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Forms
{
	/// <summary>
	/// 用来描述MDF属性的类
	/// </summary>
	public class CodeProperty
	{
		public CodeProperty()
		{
		}

		/// <summary>
		/// May stay null; property_typeFullname then yields an empty string instead of throwing.
		/// </summary>
		private Type _property_type;
		private string _property_name = "";
		private string _property_assemblyname="";
		private string _property_typenamespace="";
		private string _property_fieldcaption = "";
		private string _property_tablename = "";
		private string _property_parenttablename = "";
		private string _property_parentname="";
		/// <summary>
		/// Stays -1 until a caller assigns a level; the template editor numbers the top-level
		/// fields of a table as level 1.
		/// </summary>
		private int _property_level = -1;

		public string property_name
		{
			get
			{
				return this._property_name;
			}
			set
			{
				this._property_name = value;
			}
		}

		public string property_typenamespace
		{
			get
			{
				return this._property_typenamespace;
			}
			set
			{
				this._property_typenamespace = value;
			}
		}

		public string property_assemblyname
		{
			get
			{
				return this._property_assemblyname;
			}
			set
			{
				this._property_assemblyname = value;
			}
		}
		public string property_fieldcaption
		{
			get
			{
				return this._property_fieldcaption;
			}
			set
			{
				this._property_fieldcaption = value;
			}
		}

		public Type property_type
		{
			get
			{
				return this._property_type;
			}
			set
			{
				this._property_type = value;
			}
		}

		//字段的所属表
		public string property_tablename
		{
			get
			{
				return this._property_tablename;
			}
			set
			{
				this._property_tablename = value;
			}
		}

		//属性类型的全名
		public string property_typeFullname
		{
			get
			{
				return this._property_type == null ? "" : this._property_type.FullName;
			}
		}

		//假如是引用关系的话指引用表
		public string property_reftablename
		{
			get
			{
				return this._property_parenttablename;
			}
			set
			{
				this._property_parenttablename = value;
			}
		}

		public int property_level
		{
			get
			{
				return this._property_level;
			}
			set
			{
				this._property_level = value;
			}
		}

		//追溯父集属性
		public string property_parentname
		{
			get
			{
				return _property_parentname;
			}
			set
			{
				_property_parentname = value;
			}
		}

	}

	public class CodePropertyList : System.Collections.CollectionBase 
	{
		public CodePropertyList()
		{
		}

		public CodeProperty this[int index]
		{
			get 
			{
				return (CodeProperty)List[index];
			}
		}

		/// <summary>
		/// Looks up by value, not by reference: returns the stored entry that matches the given one
		/// on level, name, table and type, or null.
		/// </summary>
		public CodeProperty this[CodeProperty name]
		{
			get 
			{
				return Find(name);
			} 
		}

		/// <summary>
		/// Scans from the front, so with duplicates the first match wins. Types are compared with
		/// ==. On an empty list it returns -1 at once; otherwise a null argument throws on the
		/// first comparison.
		/// </summary>
		public int IndexOf(CodeProperty codeproperty)
		{
			for(int i = 0; i < this.Count;  i++)
			{

				if(codeproperty.property_level==this[i].property_level 
					&& codeproperty.property_name == this[i].property_name 
					&& codeproperty.property_tablename ==this[i].property_tablename
					&& codeproperty.property_type==this[i].property_type )
					return i;
			}
			return -1;
		}

		// Find returns null if there is no matching CodeProperty.
		public CodeProperty Find(CodeProperty name)
		{
			int i = IndexOf(name);
			if (i >= 0)
				return this[i];
			else
				return null;
		}

		/// <summary>
		/// Makes no duplicate check; callers that want uniqueness test Contains or IndexOf first,
		/// as the template editor does.
		/// </summary>
		public void Add(CodeProperty item)
		{
			List.Add(item);
		}
		public void AddRange(CodeProperty[] items)
		{
			foreach(CodeProperty item in items)
				List.Add(item);
		}
	
		public void Insert(int index, CodeProperty value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes only the first matching entry and does nothing when none matches.
		/// </summary>
		public void Remove(CodeProperty name)
		{
			int i = IndexOf(name);
			if (i >= 0)
				RemoveAt(i);
		}

		public bool Contains(CodeProperty value)
		{
			return IndexOf(value) >= 0;
		}

		/// <summary>
		/// Replaces the whole contents with the given objects in their given order, writing
		/// InnerList directly so CollectionBase's On* hooks are not run.
		/// </summary>
		public void SortByValue(Object[] value)
		{
			InnerList.Clear();
			foreach(Object item in value)
				InnerList.Add(item);
		}
	}
}
