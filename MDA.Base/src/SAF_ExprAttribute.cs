/*
 * Three sealed attributes, each storing its one constructor argument in a read-only property: a
 * settings type for a field or property, and a reference name for a class marked as a system
 * expression or a system SQL template. Each can be applied only once per target, and the two class
 * markers are not inherited by subclasses.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 枚举项附带的设置对象的类型
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property, AllowMultiple = false)]
    public sealed class SettingsPropertyAttribute : System.Attribute
    {
        public SettingsPropertyAttribute(System.Type settingsType)
        {
            SettingsType = settingsType;
        }
        public System.Type SettingsType { get; private set; }
    }

    /// <summary>
    /// 系统表达式，以名称引用
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class SAF_ExprAttribute : System.Attribute
    {
        public SAF_ExprAttribute(string name)
        {
            Name = name;
        }
        public string Name { get; private set; }
    }

    /// <summary>
    /// 系统SQL模板，以名称引用
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class SAF_SQLAttribute : System.Attribute
    {
        public SAF_SQLAttribute(string name)
        {
            Name = name;
        }
        public string Name { get; private set; }
    }
}
