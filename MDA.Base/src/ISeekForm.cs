/*
 * Extends IBaseMDForm for lookups with a bind source, a multi-select switch, the selected DataRows
 * and preset seek text per field.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public interface ISeekForm : IBaseMDForm
    {
        TBindSource BindSource
        {
            get;
        }

        Boolean MultiSelect
        {
            get;
            set;
        }

        DataRow[] SelectedRows
        {
            get;
        }

        void SetSeekText(String SeekField, String SeekValue);
    }
}
