/*
 * Decides whether a .NET type fits the interface that a ClassTypeDefine's registration category
 * expects, through the shared Current instance. IsType switches on RegisterType: some categories
 * match generic interfaces by name prefix, some need exact type identity, and several accept any
 * type. A category not listed in the switch falls back to comparing the type's name with the
 * define's InterfaceName.
 */
using System;

namespace Welroren.MDA.Base
{
    public class BaseClassTypeHandler : IClassTypeHandler
    {
        /// <summary>
        /// One public static instance callers can share; the field is not readonly, so it can be
        /// replaced at runtime.
        /// </summary>
        public static BaseClassTypeHandler Current = new BaseClassTypeHandler();

        public bool IsType(ClassTypeDefine define, Type type)
        {
            // Each listed category returns inside the switch, so only categories missing from it
            // reach the name comparison at the end.
            switch (define.RegisterType)
            {
                case RegisterClassType.StringTemplate:
                    // For a generic type, Type.Name holds just the name and arity suffix, not the
                    // arguments, so IStringTemplate<X> for any X is named IStringTemplate`1 and
                    // passes.
                    return type.Name.StartsWith("IStringTemplate`");
                case RegisterClassType.Form:
                    return type == typeof(IBaseMDForm);
                case RegisterClassType.BizServer:
                    return type == typeof(IEntityServer);
                case RegisterClassType.ClientModule:
                    return type == typeof(MDEntityClient);
                case RegisterClassType.PluginParamEditor:
                    return type == typeof(IPluginParamEditor);
                case RegisterClassType.Responder:
                    // This category and the others returning true accept any type, so
                    // InterfaceName is never checked for them.
                    return true;
                case RegisterClassType.SalaryCalculator:
                    return true;
                case RegisterClassType.AlertProcessor:
                    return true;
                case RegisterClassType.AlertParamEditor:
                    return true;
                case RegisterClassType.Enum:
                    return true;
                case RegisterClassType.DSeekForm:
                    return true;
                case RegisterClassType.Plugin:
                    return type.Name.StartsWith("IPlugin`");
                case RegisterClassType.PluginEditor:
                    return type == typeof(IPluginParamEditor);
                case RegisterClassType.AtomHandler:
                    // Closed generic types must match exactly: IExpr<string, FieldDefine> passes,
                    // while IExpr<object, FieldDefine> does not.
                    return type == typeof(IExpr<string, FieldDefine>);
                case RegisterClassType.ClassTypeHandler:
                    return type == typeof(IClassTypeHandler);
                case RegisterClassType.InitExecutor:
                    return true;
                case RegisterClassType.TmplTranslator:
                    return type.Name.StartsWith("IStringTemplate`");
                case RegisterClassType.ConstExpr:
                    return type.Name.StartsWith("IConstExpression`");
                case RegisterClassType.ContextExpr:
                    return type.Name.StartsWith("IContextExpression`");
                case RegisterClassType.RefWhereExpr:
                    return type == typeof(IExpr<string, IRecContext>);
                case RegisterClassType.SelectExpr:
                    return type == typeof(IExpr<string, FieldDefine>);
                case RegisterClassType.RowExpr:
                    return type == typeof(IExpr<Object, IRecContext>);
                case RegisterClassType.AtomEx:
                    return type == typeof(IPlugin<MDField>);
                case RegisterClassType.AtomBizEx:
                    return type == typeof(IPlugin<MDFieldAdapter>);
                case RegisterClassType.TableEx:
                    return type == typeof(IPlugin<MDTable>);
                case RegisterClassType.TableBizEx:
                    return type == typeof(IPlugin<MDTableAdapter>);
                case RegisterClassType.EntityEx:
                    return type == typeof(IPlugin<MDEntityClient>);
                case RegisterClassType.EntityBizEx:
                    return type == typeof(IPlugin<MDEntityServer>);
            }
            // String.Compare with ignoreCase false is case-sensitive, and generic names carry
            // their arity, so a define naming IFoo matches neither IFoo<T> (named IFoo`1) nor
            // ifoo.
            return String.Compare(define.InterfaceName, type.Name, false) == 0;
        }
    }
}
