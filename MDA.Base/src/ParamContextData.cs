/*
 * Packs the parameters of a ParamContext whose direction contains every flag of a requested
 * direction into parallel arrays for data-contract transfer. The arrays hold names, directions and
 * values, and the values are kept only as serialized bytes. The context's error object goes along
 * with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welroren.MDA.Utils;
using System.Runtime.Serialization;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    [DataContract]
    [Serializable]
    public class ParamContextData
    {
        /// <summary>
        /// 字段集
        /// </summary>
        [DataMember]
        public string[] FieldNames
        {
            get;
            private set;
        }

        [DataMember]
        public ParamDirection[] Directions
        {
            get;
            private set;
        }

        /// <summary>
        /// 字段值集
        /// </summary>
        internal object[] Values
        {
            get
            {
                // Values has no storage of its own. Each read rebuilds it from Datas, and the 'as'
                // cast gives null if the result is not an object array.
                return TUtility.DeserializeBin(Datas) as object[];
            }
            set { Datas = TUtility.SerializeBin(value); }
        }

        [DataMember]
        public byte[] Datas
        {
            get;
            private set;
        }

        [DataMember]
        public TDataError Errors
        {
            get;
            set;
        }

        public ParamContextData(ParamContext Param, ParamDirection Direct)
        {
            List<string> names = new List<string>();
            List<ParamDirection> ds = new List<ParamDirection>();
            List<object> values = new List<object>();
            foreach (var p in Param.InnerList)
            {
                // A parameter is kept only if its Direction includes all flags of Direct. For
                // example, with Direct 1, a Direction of 3 gives 3&1=1 and is kept, while 2 gives
                // 2&1=0 and is dropped. A Direct of 0 keeps every parameter.
                if ((p.Value.Direction & Direct) == Direct)
                {
                    // The three lists grow together, so index i in FieldNames, Directions and
                    // Values refers to the same parameter.
                    names.Add(p.Key);
                    ds.Add(p.Value.Direction);
                    values.Add(p.Value.Value);
                }
            }
            this.FieldNames = names.ToArray();
            this.Directions = ds.ToArray();
            // This assignment serializes the values into Datas, which is the form that is
            // transferred.
            this.Values = values.ToArray();
            this.Errors = Param.Errors;
        }
    }
}
