/*
 * Writes a fixed set of dynamic property values onto a host object when the plugin activates.
 * PropertyName and PropertyValue are parallel arrays. DoConnect pairs them by index and passes
 * each pair to PropHost.Props.SetValue. Deactivation runs the same loop but sets nothing.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    public class DynamicPropertyCreator2 : BasePlugin_Object
    {
        private object[] propertyValue;
        private string[] propertyName;
        private ISupportDynamicProperties propHost;
 
        public object[] PropertyValue
        {
            get { return this.propertyValue; }
            set { this.propertyValue = value; }
        }

        public string[] PropertyName
        {
            get { return this.propertyName; }
            set { this.propertyName = value; }
        }

        public ISupportDynamicProperties PropHost
        {
            get { return this.propHost; }
            set { this.propHost = value; }
        }


        public DynamicPropertyCreator2(ISupportDynamicProperties owner)
            : base(owner)
        {
            // The host defaults to the owner. It can be reassigned, and DoConnect uses whichever
            // host is set at the time it runs.
            this.PropHost = owner;
        }

        protected override void Activate()
        {
            base.Activate();
            this.DoConnect(true);
        }

        protected override void Deactivate()
        {
            this.DoConnect(false);
            base.Deactivate();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        private void DoConnect(bool active)
        {
            ISupportDynamicProperties owner = this.PropHost;
            if (this.PropertyName != null)
            {
                // PropertyValue must be non-null and at least as long as PropertyName, or indexing
                // it throws. A null PropertyName skips the loop entirely.
                for (int index = 0; index < this.PropertyName.Length; ++index)
                {
                    if (active)
                        owner.Props.SetValue(this.PropertyName[index], this.PropertyValue[index]);
                }
            }
        }


    }
}
