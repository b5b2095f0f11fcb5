/*
 * Keeps model objects in step with saved data: after the owner table's entity applies an update,
 * every deleted or modified row of that table in the delta has its ID read, and
 * ModelObjectProvider.Refresh is called with the table's source name and that ID.
 */
using Welroren.MDA.Base;

using Welroren.MDA.Forms;

using System.Data;

using Welroren.MDA.Utils;

using Welroren.MDA.Core;

using System.Windows.Forms;



namespace Welroren.MDA.PlugIn

{
    //模型更新

    public class ModelUpdatorClient : BasePlugin_Table

    {

        public ModelUpdatorClient(MDTable Owner)

            : base(Owner)

        { }



        protected override void Activate()

        {

            Owner.Entity.ApplyUpdated -= Entity_ApplyUpdated;

            Owner.Entity.ApplyUpdated += Entity_ApplyUpdated;

            base.Activate();
        }



        protected override void Deactivate()

        {
            base.Deactivate();

            Owner.Entity.ApplyUpdated -= Entity_ApplyUpdated;

        }



        void Entity_ApplyUpdated(object sender, EntityUpdateContext e)

        {

            // With no delta there is nothing to refresh.
            if (e.Delta != null)

            {

                // Added rows are not selected, so only deleted rows and current versions of
                // modified rows trigger a refresh.
                foreach (DataRow row in e.Delta.Tables[Owner.TableName].Select(null, null, DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent))

                {
                    int id;
                    // A deleted row cannot be read through its current version, so its ID comes
                    // from the Original version.
                    if (row.RowState == DataRowState.Deleted)

                        id = TConvert.ToInt(row[Owner.TDefine.IDField.Field_Name, DataRowVersion.Original]);
                    else

                        id = TConvert.ToInt(row[Owner.TDefine.IDField.Field_Name]);



                    // One refresh per row, so a delta with three changed rows causes three calls.
                    ModelObjectProvider.Refresh(Owner.TDefine.SourceName, id);

                }



            }
        }



    }

}
