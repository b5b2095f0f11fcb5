/*
 * Returns a copy of a property descriptor for the same component type, reporting the given display
 * name instead.
 */
using System.ComponentModel;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Utils {
    public static class TMetaTool {
        public static PropertyDescriptor GetPropDescr(PropertyDescriptor prop, string displayName) {
            return TypeDescriptor.CreateProperty(prop.ComponentType, prop, new DisplayNameAttribute(displayName));
        }
    }
}
