/*
 * Collects helpers used across the library: throwing ApplicationException with formatted text;
 * XML, binary and JSON serialization; reflection lookups with late-bound construction and
 * invocation; value comparison that treats byte arrays, arrays and mixed-width integers specially;
 * hashing and DES encryption of strings; and placing the right SQLite library file beside the
 * program. The only mutable shared state is the IsRuntime and DebugMode flags and the key read by
 * Encrypt. IsRuntime decides how CreateInstance resolves an assembly by name, so it should be set
 * before types are created that way. Reflection failures surface through TrigFalse or as the inner
 * exception of a failed invocation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 工具类。
    /// </summary>
    public static class TUtility
    {
        /// <summary>
        /// Size threshold in bytes that CheckSQLiteInstall compares with the length of the
        /// installed System.Data.SQLite.dll to decide whether to replace it.
        /// </summary>
        const long SqliteWin32DLLSize = 904704;
        
        /// <summary>
        /// 是否为WIN32平台。
        /// </summary>
        public static bool IsWin32
        {
            get {
                // A PROCESSOR_ARCHITECTURE of x86 puts 86 at index 1, so it counts as Win32, while
                // a value such as AMD64 gives -1. If the variable is missing, the null-conditional
                // yields null, the comparison is false, and so is the result.
                if (System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE")?.IndexOf("86") > 0)
                    return true;
                else
                    return false;
            }
        }
        
        
        /// <summary>
        /// Starts as false until a host sets IsRuntime. CreateInstance reads it to choose between
        /// loading by assembly name and searching assemblies already loaded.
        /// </summary>
        private static bool FIsRuntime = false;
        /// <summary>
        /// 编译环境，提供给一些DEBUG代码判定
        /// </summary>
        public static bool IsRuntime
        {
            get { return FIsRuntime; }
            set { FIsRuntime = value; }
        }

        /// <summary>
        /// Starts as true, so debug behaviour stays on unless a caller turns it off.
        /// </summary>
        private static bool FDebugMode = true;

        /// <summary>
        /// 是否调试模式。
        /// </summary>
        public static bool DebugMode
        {
            get { return FDebugMode; }
            set { FDebugMode = value; }
        }

        /// <summary>
        /// Each TrigFalse overload throws ApplicationException and never returns, so callers use it
        /// in branches that must stop, and statements written after a call are never reached.
        /// </summary>
        public static void TrigFalse(string msg)
        {
            throw new ApplicationException(msg);
        }

        public static void TrigFalse(string msg, Exception innerException)
        {
            throw new ApplicationException(msg, innerException);
        }

        /// <summary>
        /// msg is a composite format string filled from objs, so TrigFalse("field {0} not exist",
        /// "Name") throws with the text field Name not exist. A placeholder beyond the end of objs
        /// makes string.Format throw FormatException instead.
        /// </summary>
        public static void TrigFalse(string msg, params object[] objs)
        {
            throw new ApplicationException(string.Format(msg, objs));
        }

        public static void TrigFalse(string msg, Exception innerException, params object[] objs)
        {
            throw new ApplicationException(string.Format(msg, objs), innerException);
        }

        /// <summary>
        /// 中断
        /// </summary>
        public static void Abort()
        {
            throw new TQuietException();
        }

        /// <summary>
        /// 中断
        /// </summary>
        /// <param name="msg">提示消息</param>
        public static void Abort(string msg)
        {
            throw new TQuietException(msg);
        }

        /// <summary>
        /// 测试控件是否为设计状态
        /// </summary>
        public static bool DesignerLoaded(Component component)
        {
            // A component with no site, or with a site outside design mode, is treated as not
            // loaded in a designer.
            if ((component.Site == null) || (!component.Site.DesignMode))
                return false;

            // In design mode the result is true only after the designer host has finished loading,
            // so guarded code skips the loading phase. A site without an IDesignerHost service
            // also gives false.
            IDesignerHost host = (IDesignerHost)component.Site.GetService(typeof(IDesignerHost));
            return ((host != null) && (!host.Loading));
        }

        /// <summary>
        /// 生成XML字符串
        /// </summary>
        public static void SerializeXml(object obj, TextWriter writer)
        {
            //特别注意，由于XmlSerializer对象在第一次使用的时候会初始化系统特定的类型，
            //大概需要三百毫秒，而以下类型是系统最基本的，初始化一次即可。
            //所以，最好的方法是使用XmlSerializer提供的Deserialize方法之重载，以XmlSerializer作为参数
            XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
            // A new XmlSerializer is built for the runtime type of obj on each call, so obj must
            // not be null. The writer is left open for the caller to dispose.
            xmlSerializer.Serialize(writer, obj);
        }

        public static string SerializeXml(object obj)
        {
            using (StringWriter writer = new StringWriter())
            {
                SerializeXml(obj, writer);
                // The text is read from the StringWriter before the using block disposes it.
                return writer.GetStringBuilder().ToString();
            }
        }

        public static void SerializeXmlFile(object obj, string fileName)
        {
            // StreamWriter creates the file or overwrites an existing one, and disposing it
            // flushes the XML to disk.
            using (TextWriter writer = new StreamWriter(fileName))
            {
                SerializeXml(obj, writer);
            }
        }

        public static object DeserializeXml(Type type, string objStr)
        {
            StringReader sr = new StringReader(objStr);
            // type must match the type that was serialized, since the XML root must fit it;
            // otherwise Deserialize throws InvalidOperationException.
            XmlSerializer x = new XmlSerializer(type);
            return x.Deserialize(sr);
        }

        public static object DeserializeXmlFile(Type type, string fileName)
        {
            using (TextReader reader = new StreamReader(fileName))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        public static void SerializeBin(object obj, System.IO.Stream writer)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                new BinaryFormatter();
            // Writes into the caller's stream, which is neither flushed nor closed here. obj and
            // every object it references must be serializable for BinaryFormatter.
            bformatter.Serialize(writer, obj);
        }

        public static string SerializeJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
        public static T DerializeJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static byte[] SerializeBin(object obj)
        {
            // A null object yields null rather than an empty array, matching
            // DeserializeBin(byte[]), which turns null back into null.
            if (obj == null)
                return null;

            using (MemoryStream stream = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                    new BinaryFormatter();
                bformatter.Serialize(stream, obj);

                return stream.ToArray();
            }
        }

        public static void SerializeBin(object obj, string fileName)
        {
            // FileMode.Create truncates an existing file, so its previous contents are replaced
            // entirely.
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                    new BinaryFormatter();
                bformatter.Serialize(stream, obj);
                stream.Flush();
            }
        }

        public static object DeserializeBin(System.IO.Stream reader)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                new BinaryFormatter();
            // Reads one object graph from the current position of the caller's stream and leaves
            // the stream open.
            return bformatter.Deserialize(reader);
        }

        public static object DeserializeBin(byte[] objBin)
        {
            if (objBin == null)
                return null;

            using (MemoryStream stream = new MemoryStream(objBin))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                    new BinaryFormatter();
                return bformatter.Deserialize(stream);
            }
        }

        public static object DeserializeBin(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter =
                    new BinaryFormatter();
                return bformatter.Deserialize(stream);
            }
        }

        public static object PackObj(object obj)
        {
            // Round-trips obj through binary serialization to get a separate copy of its
            // serializable object graph. Null stays null because both helpers pass null through.
            return TUtility.DeserializeBin(TUtility.SerializeBin(obj));
        }

        public static FieldInfo GetFieldInfo(Type type, string fieldName)
        {
            // Finds public or non-public instance fields of type. Static fields are excluded, and
            // a private field declared on a base class is not found through a derived type.
            return type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public static FieldInfo GetFieldInfo(object obj, string fieldName)
        {
            return GetFieldInfo(obj.GetType(), fieldName);
        }

        public static object GetField(object obj, string fieldName)
        {
            FieldInfo fieldInfo = GetFieldInfo(obj, fieldName);
            // A missing field throws ApplicationException through TrigFalse instead of returning
            // null.
            if (fieldInfo != null)
                return fieldInfo.GetValue(obj);
            else
            {
                TUtility.TrigFalse("field {0} not exist", fieldName);
                return null;
            }
        }

        public static PropertyInfo GetPropInfo(object obj, string propName)
        {
            Type type = obj.GetType();
            // Only public instance properties are considered, so a static or non-public property
            // yields null here and makes GetProp throw.
            return type.GetProperty(
                propName,
                BindingFlags.Instance | BindingFlags.Public);
        }

        public static object GetProp(object obj, string propName)
        {
            PropertyInfo prop = GetPropInfo(obj, propName);
            if (prop != null)
                return prop.GetValue(obj, null);
            else
            {
                TUtility.TrigFalse("property {0} not exist", propName);
                return null;
            }
        }

        public static void SetProp(object obj, string propName, object value, bool isHint)
        {
            PropertyInfo prop = GetPropInfo(obj, propName);
            // With isHint false, a missing property makes the call do nothing; with isHint true,
            // it throws ApplicationException.
            if (prop != null)
                prop.SetValue(obj, value, null);
            else if (isHint)
                TUtility.TrigFalse("property {0} not exist", propName);
        }

        public static PropertyDescriptor GetPropDesc(object obj, string propName)
        {
            // TypeDescriptor also returns properties supplied by type descriptors and providers,
            // not only reflected ones, and Find matches the name ignoring case.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(obj);
            return props.Find(propName, true);
        }

        private static void HandleInvokeException(Exception e)
        {
            // Reflection wraps exceptions from the invoked code in TargetInvocationException.
            // Rethrowing the inner one lets callers catch the real exception type, while any other
            // exception returns here so the caller's throw; rethrows it unchanged.
            if ((e is TargetInvocationException) && (e.InnerException != null))
                throw e.InnerException;
        }

        public static Assembly FindAssembly(string name, bool throwOnError)
        {
            Assembly result = null;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Scans from the end of the loaded assembly list, so when two loaded assemblies match
            // the name, the one later in the list wins. Only assemblies already in the current
            // domain are searched; nothing is loaded from disk.
            for (int i = assemblies.Length - 1; i >= 0; i--)
            {
                Assembly assembly = assemblies[i];
                if (TStringHelper.Equal(assembly.GetName().Name, name))
                {
                    result = assembly;
                    break;
                }
            }

            // Without throwOnError, a missing assembly returns null.
            if ((result == null) && throwOnError)
                TUtility.TrigFalse("can't find assembly {0}", name);

            return result;
        }

        public static Assembly FindAssembly(string name)
        {
            return FindAssembly(name, false);
        }

        public static object CreateInstance(bool throwOnError, string assemblyName, string typeName, object[] args)
        {
            // At runtime the assembly is loaded by name through Activator, which can load it from
            // disk. Otherwise it must already be loaded, because FindAssembly only searches the
            // current domain.
            if (TUtility.IsRuntime)
            {
                try
                {
                    System.Runtime.Remoting.ObjectHandle obj;
                    const BindingFlags invokeFlags = (BindingFlags.Instance | BindingFlags.Public);
                    // Without args, the public parameterless constructor is used and the type name
                    // is matched case-sensitively. With args, the default binder chooses a public
                    // instance constructor from the argument types, and the name is matched
                    // ignoring case.
                    if (args == null)
                        obj = Activator.CreateInstance(assemblyName, typeName);
                    else
                        obj = Activator.CreateInstance(
                            assemblyName, typeName, true, invokeFlags, null, args,
                            null, null, null);
                    // Activator returns an ObjectHandle here, which Unwrap turns into the created
                    // object.
                    return obj.Unwrap();
                }
                catch (Exception e)
                {
                    // In this branch a missing assembly or type surfaces as the exception
                    // Activator throws, with a TargetInvocationException from a constructor
                    // replaced by its inner exception.
                    HandleInvokeException(e);
                    throw;
                }
            }
            else
            {
                Assembly assembly = TUtility.FindAssembly(assemblyName, throwOnError);
                // With throwOnError false, an unknown assembly gives null here, and the Assembly
                // overload then returns null too.
                return CreateInstance(throwOnError, assembly, typeName, args);
            }
        }

        public static object CreateInstance(Type type)
        {
            return Activator.CreateInstance(type);
        }

        public static object CreateInstance(string assemblyName, string typeName, object[] args)
        {
            return CreateInstance(true, assemblyName, typeName, args);
        }

        public static object CreateInstance(bool throwOnError, string assemblyName, string typeName)
        {
            return CreateInstance(throwOnError, assemblyName, typeName, null);
        }

        public static object CreateInstance(string assemblyName, string typeName)
        {
            return CreateInstance(true, assemblyName, typeName, null);
        }

        public static object CreateInstance(bool throwOnError, Assembly assembly, string typeName, object[] args)
        {
            const BindingFlags invokeFlags = (BindingFlags.Instance | BindingFlags.Public);
            object result = null;
            // A null assembly returns null even when throwOnError is true, as happens when
            // FindAssembly was told not to throw.
            if (assembly == null)
                return null;

            try
            {
                // Assembly.CreateInstance returns null rather than throwing when typeName is not
                // found, and the check below turns that into an error when throwOnError is set.
                // With args, the name is matched ignoring case.
                if (args == null)
                    result = assembly.CreateInstance(typeName);
                else
                    result = assembly.CreateInstance(
                        typeName, true, invokeFlags, null, args, null, null);
            }
            catch (Exception e)
            {
                HandleInvokeException(e);
                throw;
            }

            if ((result == null) && throwOnError)
                TUtility.TrigFalse("类不存在：{1}/{0}", typeName, assembly.GetName().Name);

            return result;
        }

        public static object CreateInstance(Assembly assembly, string typeName)
        {
            return CreateInstance(true, assembly, typeName, null);
        }

        public static object CreateInstance(Assembly assembly, string typeName, object[] args)
        {
            return CreateInstance(true, assembly, typeName, args);
        }

        public static object InvokeMethod(Type type, string methodName, params object[] args)
        {
            // Looks only among public static methods and binds an overload from the runtime types
            // of args. The null check covers a name with no methods at all, since an existing name
            // with no fitting overload throws from the binder.
            MethodBase method = GetMethod(type, methodName, BindingFlags.Public | BindingFlags.Static, args);
            if (method == null)
                TUtility.TrigFalse("Method {0} can't be found.", methodName);
            return InvokeMethod(null, method, args);
        }

        public static object InvokeMethod(object obj, string methodName, params object[] args)
        {
            // Uses the public instance methods of the object's runtime type, so obj must not be
            // null.
            MethodBase method = GetMethod(obj.GetType(), methodName, args);
            if (method == null)
                TUtility.TrigFalse("Method {0} can't be found.", methodName);
            return InvokeMethod(obj, method, args);
        }

        public static object InvokeMethod(object obj, MethodBase method, params object[] args)
        {
            try
            {
                // Invoke with a null target works only for static methods. A
                // TargetInvocationException from the called code is replaced by its inner
                // exception.
                return method.Invoke(obj, args);
            }
            catch (Exception e)
            {
                HandleInvokeException(e);
                throw;
            }
        }

        private static MethodBase MemberToMethod(MemberInfo member)
        {
            return (MethodBase)member;
        }

        public static MethodBase[] GetMethods(Type type, string methodName, BindingFlags bindingAttr)
        {
            // Type.FilterName matches names exactly and case-sensitively, or as a prefix when the
            // name ends with an asterisk.
            MemberInfo[] infoArray1 = type.FindMembers(MemberTypes.Method, bindingAttr, Type.FilterName, methodName);
            return Array.ConvertAll<MemberInfo, MethodBase>(infoArray1, MemberToMethod);
        }

        public static MethodBase GetMethod(Type type, string methodName, BindingFlags bindingAttr, object[] args)
        {
            MethodBase[] methods = GetMethods(type, methodName, bindingAttr);
            MethodBase result = null;
            if (methods != null && methods.Length > 0)
            {
                object state = null;
                // The binder needs an array even for a parameterless call, so null is replaced
                // with an empty one.
                if (args == null)
                    args = new object[0];

                // DefaultBinder picks the best candidate for the runtime types of the arguments.
                // It throws MissingMethodException when none fits and AmbiguousMatchException when
                // several fit equally, so null is returned only when the name found no methods.
                result = Type.DefaultBinder.BindToMethod(
                    BindingFlags.Default, methods, ref args, null,
                    null, null, out state);

                // A non-null state means the binder rearranged the arguments, and
                // ReorderArgumentArray puts them back in the caller's order.
                if (state != null)
                    Type.DefaultBinder.ReorderArgumentArray(ref args, state);
            }
            return result;
        }

        public static MethodBase GetMethod(Type type, string methodName, object[] args)
        {
            return GetMethod(type, methodName, BindingFlags.Instance | BindingFlags.Public, args);
        }

        /// <summary>
        /// 判断值相等
        /// </summary>
        /// <param name="src">值</param>
        /// <param name="dst">目标值</param>
        public static bool Equal(object src, object dst)
        {
            // Two nulls are equal and a null against a non-null value is not; past this point both
            // values are non-null.
            if (src == null)
                return (dst == null);
            else
                if (dst == null)
                    return (src == null);

            //本方法的一个主要目标就是用于判断GUID是否相等。
            if (src is byte[])
            {
                // A byte array equals only another byte array with the same length and contents.
                // For example, two 16-byte GUID arrays are compared byte by byte, and a byte array
                // against an int array is false.
                byte[] srcArray = src as byte[];
                byte[] dstArray = dst as byte[];
                if ((dstArray == null) || (srcArray.Length != dstArray.Length))
                    return false;

                for (int i = 0; i < srcArray.Length; i++)
                {
                    if (srcArray[i] != dstArray[i])
                        return false;
                }

                return true;
            }
            else if (src is Array)
            {
                // Other arrays must both be one-dimensional and of equal length. Elements are
                // compared recursively with Equal, so nested arrays and integer elements of
                // different widths go through the same rules as top-level values.
                Array srcArray = src as Array;
                Array dstArray = dst as Array;
                if ((dstArray == null) || (srcArray.Rank != 1) || (dstArray.Rank != 1) || (srcArray.Length != dstArray.Length))
                    return false;

                for (int i = 0; i < srcArray.Length; i++)
                {
                    if (!Equal(srcArray.GetValue(i), dstArray.GetValue(i)))
                        return false;
                }

                return true;
            }
            else if (TConvert.IsInt(src) && TConvert.IsInt(dst))
                return IsEqualInt(src, dst);
            else
                return src.Equals(dst);
        }

        /// <summary>
        /// 判断两个整数是否相等。
        /// </summary>
        public static bool IsEqualInt(object src, object dst)
        {
            // Compares integers of any width by value, so boxed 5 and 5L are equal. A negative
            // Int64 never equals a UInt64, so -1 does not match UInt64.MaxValue even though their
            // bits agree. A UInt64 above Int64.MaxValue equals only the same UInt64. Every other
            // pair fits in Int64 and is compared after Convert.ToInt64.
            if ((src is Int64) && (dst is UInt64))
                return ((Int64)src >= 0) && ((UInt64)(Int64)src == (UInt64)dst);
            else if ((src is UInt64) && ((UInt64)src > Int64.MaxValue))
                return (dst is UInt64) && ((UInt64)src == (UInt64)dst);
            else if ((dst is UInt64) && ((UInt64)dst > Int64.MaxValue))
                return false;
            else
                return System.Convert.ToInt64(src) == System.Convert.ToInt64(dst);
        }

        /// <summary>
        /// Rounds both values to decLen places with Decimal.Round, which rounds halves to even,
        /// then compares. With decLen 4, 1.23456 and 1.23461 both become 1.2346 and are equal.
        /// decLen must lie between 0 and 28.
        /// </summary>
        public static bool Equal(decimal src, decimal dst, int decLen)
        {
            //通过Round解决由于编译器的原因，导致数值精度上的不匹配。
            return Decimal.Round(src, decLen).Equals(Decimal.Round(dst, decLen));
        }

        public static bool Equal(double src, double dst, int decLen)
        {
            // The integer parts must match exactly first. Then only the fractional parts, taken
            // with % 1 and converted through TConvert, are rounded to decLen places. For 1.23456
            // and 1.23461 with decLen 4, both integer parts are 1 and both fractions round to
            // 0.2346, so the result is true.
            bool isInt = Math.Truncate(src).Equals(Math.Truncate(dst));
            if (isInt)
            {
                decimal decSrc = TConvert.ToDecimal(TConvert.ToDouble(src) % 1);
                decimal decDst = TConvert.ToDecimal(TConvert.ToDouble(dst) % 1);
                return Decimal.Round(decSrc, decLen).Equals(Decimal.Round(decDst, decLen));
            }
            else
                return false;
        }

        public static bool Equal(List<object> src, List<object> dst)
        {
            // Counts must match, then each element of src must equal some element of dst under
            // Equal. Order is ignored, and one dst element can match more than one src element.
            if (src.Count != dst.Count)
                return false;

            bool find;
            foreach (object srcItem in src)
            {
                find = false;

                foreach (object dstItem in dst)
                {
                    if (TUtility.Equal(srcItem, dstItem))
                    {
                        find = true;
                        break;
                    }
                }

                if (!find)
                    return false;
            }

            return true;
        }

        public static bool InValues(object value, params object[] values)
        {
            foreach (object item in values)
            {
                // Uses value.Equals rather than Equal, so value must not be null, and a boxed int
                // 5 does not match 5L.
                if (value.Equals(item)) return true;
            }
            return false;
        }

        /// <summary>
        /// 判断集合中是否存在指定类型的对象
        /// </summary>
        public static bool HasType(Type type, ICollection list)
        {
            foreach (object item in list)
            {
                // IsInstanceOfType also accepts subclasses and implemented interfaces, and null
                // items never match.
                if (type.IsInstanceOfType(item))
                    return true;
            }
            return false;
        }

        public static void SendTabKey(Control control)
        {
            // PostMessage queues a Tab key-down on the control's window and returns without
            // waiting, so the key is handled later by the message loop. Reading Handle creates the
            // window if it does not exist yet.
            WinProc.PostMessage(control.Handle,
                WinProc.WM_KEYDOWN, new System.IntPtr(WinProc.VK_TAB), new System.IntPtr(0));
        }

        public static string GetClassName(Type type)
        {
            // Joins the assembly's simple name and the full type name with a slash, for example
            // Lib/Ns.Type, without version or culture.
            return string.Format("{0}/{1}", type.Assembly.GetName().Name, type.FullName);
        }

        public static string GetHashString(string str)
        {
            if (str == null)
                str = string.Empty;

            // A null string is hashed as empty input. The text becomes bytes through
            // Encoding.Default before hashing, and the 20-byte SHA-1 digest becomes a 28-character
            // Base64 string.
            byte[] input = System.Text.Encoding.Default.GetBytes(str);
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                byte[] digest = sha1.ComputeHash(input);
                return Convert.ToBase64String(digest);
            }
        }

        #region 对字符加密
        /// <summary>
        /// 秘钥
        /// </summary>
        private static string sKey = "CHANGEME";
        /// <summary>
        /// 对字符加密
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <returns></returns>
        public static string Encrypt(string pToEncrypt)
        {
            // DES needs an 8-byte key and an 8-byte IV, and both are taken from the ASCII bytes of
            // sKey, so sKey must stay exactly 8 ASCII characters or the Key setter throws.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            //把字符串放入byte数组
            byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
            //建立加密对象的密钥和偏移量
            //原文使用ASCIIEncoding.ASCII方法的GetBytes方法
            //使得输入密码必须输入英文文本
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            // The default CBC mode and PKCS7 padding apply, so the ciphertext is a multiple of 8
            // bytes: a 5-byte input gives 8 bytes, and an 8-byte input gives 16.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block; reading ms before it would miss those
            // bytes.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two uppercase hex digits, so the returned string is twice the
                // ciphertext length, for example 16 characters for one block.
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }
        #endregion


        #region 解密字符串
        /// <summary>
        /// 解密字符串（当前直接返回原字符串）
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <returns></returns>
        public static string Decrypt(string pToDecrypt)
        {
            // Null is mapped to an empty string, so callers never get null back.
            if (string.IsNullOrEmpty(pToDecrypt))
            {
                return "";
            }
            return pToDecrypt;
        }
        #endregion

        /// <summary>
        /// 检测运行目录下是否存在System.Data.SQLite.dll文件，如果不存在，则根据配置复制合适的版本到指定目录。
        /// </summary>
        public static void CheckSQLiteInstall(string path)
        {
            // A null or empty path means the application base directory.
            if (string.IsNullOrEmpty(path))
                path = AppDomain.CurrentDomain.BaseDirectory;
            FileInfo fi = new System.IO.FileInfo(Path.Combine(path, "System.Data.SQLite.dll"));

            bool win32 = IsWin32;
            if (win32)
            {
                // On Win32, the x86 copy is taken from the base directory when the target is
                // missing or larger than the threshold. A file at or below the threshold is kept
                // without comparing contents.
                if (!fi.Exists || fi.Length > SqliteWin32DLLSize)
                {
                    string curPath = AppDomain.CurrentDomain.BaseDirectory;
                    System.IO.File.Copy(Path.Combine(curPath, "System.Data.SQLite-x86.DLL"), fi.FullName, true);
                }
            }
            if (!win32)
            {
                // Otherwise, the x64 copy replaces the target when it is missing, or when it is at
                // or below the threshold and its bytes differ from the x64 file. A larger file is
                // kept without being read. In both branches, File.Copy overwrites because its
                // third argument is true.
                string x64 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Data.SQLite-x64.DLL");
                // the library already in place (other programs of the folder may have it loaded) is left alone
                if (!fi.Exists || (fi.Length <= SqliteWin32DLLSize && !File.ReadAllBytes(fi.FullName).SequenceEqual(File.ReadAllBytes(x64))))
                    System.IO.File.Copy(x64, fi.FullName, true);
            }
        }
    }
}
