/*
 * Assembles a byte payload that arrives in pieces. Init must run first: it records the total
 * length and token, allocates Result at exactly that size and stores the first chunk. Each later
 * Add copies a chunk in at Start and moves Start forward. NeedLoad reports whether Start has yet
 * reached Length. GetNextFetchInfo builds the next request from Start, Size and Token.
 */
using System;

namespace Welroren.MDA.Base
{
    [Serializable()]
    public class BuffStockInitInfo
    {
        int length;

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        byte[] buff;

        public byte[] Buff
        {
            get { return buff; }
            set { buff = value; }
        }

        int token;

        public int Token
        {
            get { return token; }
            set { token = value; }
        }

    }

    public class BuffStock
    {

        int length;

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        byte[] result;

        public byte[] Result
        {
            get { return result; }
            set { result = value; }
        }

        int token;

        public int Token
        {
            get { return token; }
            set { token = value; }
        }

        int start;

        public int Start
        {
            get { return start; }
            set { start = value; }
        }

        int size;

        public int Size
        {
            get { return size; }
            set { size = value; }
        }

        public BuffStock()
        {
            Length = 0;
            Token = 0;
            Start = 0;
            // Requested bytes per chunk; Add accepts chunks of any length regardless.
            Size = 0x10000;
             
        }

        public void Add(byte[] buff)
        {
            if (buff == null)
                return;
            for (int i = 0; i < buff.Length; i++)
            {
                // A chunk running past the end of Result throws IndexOutOfRangeException, so Start
                // can never pass Length.
                Result[Start + i] = buff[i];
            }
            Start = Start + buff.Length;
        }

        internal bool NeedLoad()
        {
            // With Length 10 and chunks of 4, 4 and 2 bytes, Start goes 4, 8, 10, and only then
            // does this return false.
            if (Start == Length)
                return false;
            return true;
        }

        internal BuffStockFetchInfo GetNextFetchInfo()
        {
            BuffStockFetchInfo info = new BuffStockFetchInfo();
            info.Size = Size;
            info.Start = Start;
            info.Token = Token;
            return info;
        }

        internal void Init(BuffStockInitInfo buff)
        {
            Length = buff.Length;

            Result = new byte[buff.Length];

            Token = buff.Token;

            Add(buff.Buff);

        }
    }
}
