/*
 * On activation, sets each named property on the owning entity to the value at the same index.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>给实体加上属性 (Props): PropertyName[i] 取 PropertyValue[i]</summary>
    public class AddEntityProperties_ForEntityClient : BasePlugin_EntityClient
    {
        public string[] PropertyName { get; set; }
        public object[] PropertyValue { get; set; }

        public AddEntityProperties_ForEntityClient(MDEntityClient owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            // PropertyValue needs at least as many entries as PropertyName, or the loop throws
            // when it reads past its end.
            for (int i = 0; i < PropertyName.Length; i++)
                Owner.Props.SetValue(PropertyName[i], PropertyValue[i]);
        }
    }
}
