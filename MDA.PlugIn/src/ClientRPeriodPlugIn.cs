/*
 * Shows a field's stored period value as its title text: while the plug-in is active it handles
 * the owner field's formatting event and replaces the display value with RPeriod.RPeriodTitle of
 * that value.
 */
using Welroren.MDA.Base;

using Welroren.MDA.Utils;

using System.Windows.Forms; 



namespace Welroren.MDA.PlugIn

{
    public class ClientRPeriodPlugIn : BasePlugin_Field

    {

        public ClientRPeriodPlugIn(MDField owner)

            : base(owner)

        {



        }

        protected override void Activate()

        {
            base.Activate();

            // Removing before adding keeps the handler attached only once even if Activate runs
            // repeatedly.
            Owner.FieldValueFormating -= Owner_GettingText;

            Owner.FieldValueFormating += Owner_GettingText;

         

        }



        protected override void Deactivate()

        {

            Owner.FieldValueFormating -= Owner_GettingText;

            base.Deactivate();

        }



        private void Owner_GettingText(object sender, FieldFormatValueEventArgs e)

        {

           // An empty value leaves Applied unset, so the default display stays.
           if (TConvert.ToString(e.Value).Length>0)
            {
                e.DisplayValue = RPeriod.RPeriodTitle(TConvert.ToString(e.Value));
                e.Applied = true;
            }



        }

    }

}
