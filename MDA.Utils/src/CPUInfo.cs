/*
 * Reads processor details from WMI through the Win32_Processor class. The constructor runs the
 * query once and keeps the resulting collection. Each property then walks that collection and
 * returns an array with one entry per processor object, converting the named WMI property to long,
 * double or string. Conversions go through TConvert, except ProcessorId, which is parsed as
 * hexadecimal.
 */
using System;
using System.Management;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// CPU信息类
    /// </summary>

    public class CPUInfo
    {
        /// <summary>
        /// The stored result of the Win32_Processor query, shared by all getters, each of which
        /// enumerates it with its own foreach.
        /// </summary>
        private ManagementObjectCollection CPUInfos;
        public CPUInfo()
        {
            // Selects all columns of Win32_Processor. Get runs the search, and its collection is
            // kept for the getters.
            ManagementObjectSearcher m = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            CPUInfos = m.Get();
        }

        ///<summary>
        /// CPU处理器
        /// </summary>
        public long[] ProcessorId
        {
            get
            {
                List<long> result = new List<long>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // ProcessorId arrives as a hex string and is parsed in base 16; for example,
                    // "000000FF" gives 255.
                    result.Add(Convert.ToInt64(mm["ProcessorId"] as string, 16));
                }
                return result.ToArray();
            }
        }
        ///<summary>
        /// 外频
        /// </summary>
        public long[] ExtClock
        {
            get
            {
                List<long> result = new List<long>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // ExtClock is read as a whole number through TConvert.ToLong. As in every
                    // getter here, array positions follow the collection's enumeration order.
                    result.Add(TConvert.ToLong(mm["ExtClock"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// 电压
        /// </summary>
        public double[] CurrentVoltage
        {
            get
            {
                List<double> result = new List<double>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // CurrentVoltage is converted to double with no scaling applied, so callers
                    // get the raw WMI number.
                    result.Add(TConvert.ToDouble(mm["CurrentVoltage"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// 二级缓存大小
        /// </summary>
        public long[] L2CacheSize
        {
            get
            {
                List<long> result = new List<long>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // L2CacheSize is kept as the plain number WMI reports, converted to long.
                    result.Add(TConvert.ToLong(mm["L2CacheSize"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// CPU制造商
        /// </summary>
        public string[] Manufacturer
        {
            get
            {
                List<string> result = new List<string>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // Text properties go through TConvert.ToString rather than a cast, so values
                    // that are not strings are converted too.
                    result.Add(TConvert.ToString(mm["Manufacturer"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// CPU名称
        /// </summary>
        public string[] Name
        {
            get
            {
                List<string> result = new List<string>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    result.Add(TConvert.ToString(mm["Name"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// 产品名称
        /// </summary>
        public string[] Version
        {
            get
            {
                List<string> result = new List<string>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    result.Add(TConvert.ToString(mm["Version"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// CPU负载
        /// </summary>
        public double[] LoadPercentage
        {
            get
            {
                List<double> result = new List<double>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // LoadPercentage comes from the stored collection. Reading the property again
                    // walks that collection rather than calling Get again.
                    result.Add(TConvert.ToDouble(mm["LoadPercentage"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// 最大时钟频率
        /// </summary>
        public double[] MaxClockSpeed
        {
            get
            {
                List<double> result = new List<double>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // MaxClockSpeed is returned as double while CurrentClockSpeed is returned as
                    // long, so comparing the two needs a conversion.
                    result.Add(TConvert.ToDouble(mm["MaxClockSpeed"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// 当前时钟频率
        /// </summary>
        public long[] CurrentClockSpeed
        {
            get
            {
                List<long> result = new List<long>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    result.Add(TConvert.ToLong(mm["CurrentClockSpeed"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// 地址宽度
        /// </summary>
        public long[] AddressWidth
        {
            get
            {
                List<long> result = new List<long>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    // AddressWidth and DataWidth are both read as long, one entry per processor
                    // object.
                    result.Add(TConvert.ToLong(mm["AddressWidth"]));
                }
                return result.ToArray();
            }
        }

        ///<summary>
        /// 数据宽度
        /// </summary>
        public long[] DataWidth
        {
            get
            {
                List<long> result = new List<long>();
                foreach (ManagementObject mm in CPUInfos)
                {
                    result.Add(TConvert.ToLong(mm["DataWidth"]));
                }
                return result.ToArray();
            }
        }
    }
}
