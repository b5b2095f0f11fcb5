/*
 * Accumulates a 64-bit hash from a sequence of values in two independent 32-bit lanes, both
 * updated on each Add call, so the result depends on the order of the values.
 */
namespace Welroren.MDA.Utils
{
    public class Hash64
    {
        private uint low;
        private uint upper;
        public Hash64()
        {
            low = 0;
            upper = 0;
        }
        private void DoSum(uint v1, uint v2)
        {
            // Because + binds tighter than ^, each lane becomes (h*33 + (h >> 27)) XOR
            // (v*1566083942 or v*352654598), wrapping on overflow.
            low = (low << 5) + low + (low >> 27) ^ (v1 + v1 * 1566083941u);
            upper = (upper << 5) + upper + (upper >> 27) ^ (v2 + v2 * 352654597u);

        }
        public void Add(int value)
        {
            uint og = (uint)value;

            DoSum(og, og);
        }

        public void Add(long value)
        {
            long og = value;

            uint t1 = (uint)og;
            uint t2 = (uint)(og >> 32);

            DoSum(t1, t2);
        }
        public void Add(ulong v)
        {
            uint t1 = (uint)(v);
            uint t2 = (uint)(v >> 32);

            DoSum(t1, t2);
        }

        public void Add(string value)
        {
            if (value == null || value.Length == 0) { value = ""; }

            uint t1 = (uint)value.GetHashCode();
            uint t2 = (uint)("A" + value + "B").GetHashCode();
            DoSum(t1, t2);
        }
        public void Add(object value)
        {
            Add(value.GetHashCode());
        }

        public override int GetHashCode()
        {
            return (int)(low ^ upper);
        }

        public long GetHashCode64()
        {
            // Upper fills the high 32 bits and low the bottom 32, so upper 1 and low 2 give
            // 4294967298.
            return ((long)(upper) << 32) + low;
        }

    }
}
