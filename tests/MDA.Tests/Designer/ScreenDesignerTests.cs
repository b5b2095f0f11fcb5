/*
 * Exercises the designer's screens against the shared test server. Each test builds an entity from
 * its definition name with MDEntityClient.Build, opens it on a TWhereInfo filter, then edits rows,
 * saves or runs a named function, and asserts on rows, attached plugins or cached definitions.
 * When one entity's change is read back through FormDefine, TIconList or another entity, the
 * table's cache is first made stale or refreshed. So the order is edit, save, invalidate, then
 * read. The "Server" collection keeps these tests from running alongside the others that share the
 * server's data.
 */
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Designer
{
    /// <summary>
    /// The designer's screens (Welroren.MDA.Tools) over the test server: a client that has logged in builds the designer's
    /// entities through the model and Welroren.MDA.Tools attaches their sockets.
    /// </summary>
    [Collection("Server")]
    public class ScreenDesignerTests : DesignerClient
    {
        /// <summary>
        /// The fixture goes to the DesignerClient base, and nothing else is set up here, so every
        /// test starts from what the base provides.
        /// </summary>
        public ScreenDesignerTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void AFormOpensWithItsControlsAndCommands()
        {
            using (MDEntityClient entity = MDEntityClient.Build("mdForm_Edit"))
            {
                // Form_ID 83 is expected to be the row named MainMenu, so after Open the master
                // table's first row is that form.
                entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 83));
                Assert.Equal("MainMenu", entity.MTable.Rows[0]["Form_Name"]);
                // The Command table is filtered on Form_ID as well as the name, so the single
                // match shows that the command belongs to this form and is not just loaded with
                // it.
                Assert.Single(entity.GetTable("Command").Select("Command_Name = 'AppExit' and Form_ID = 83"));
                // AsType asks the host for a plugin of the given type; a non-null result means the
                // table's socket attached the duplicate checker.
                Assert.NotNull(entity.MTable.AsType(typeof(ClientDupChecker_ForTable), false));
                // The Form_Edit function must carry an OpenFormForFunc1 plugin.
                Assert.NotNull(entity.Funcs["Form_Edit", true].AsType(typeof(OpenFormForFunc1), false));
            }
        }

        [Fact]
        public void AFormChangedInTheDesignerIsSeenByTheClientOnceTheCacheOfItsTableIsMadeStale()
        {
            // the client has built the form before; its title is changed in the designer's list of forms
            int form = FormDefine.GetByName("mdCommandType.Edit", true).ID;
            // Appending "+" to the current title gives a value that differs from the cached one,
            // e.g. "X" becomes "X+", so the final assertion can tell the new title from the old.
            string title = FormDefine.GetByID(form).Title + "+";
            using (MDEntityClient entity = MDEntityClient.Build("mdForm_List"))
            {
                entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, form));
                entity.MTable.Rows[0]["Form_Title"] = title;
                // The save must succeed before the cache is touched; otherwise the cache step
                // below would only reload the old title.
                Assert.True(entity.ApplyUpdate(true));
            }
            // the cache of the forms' table is made stale in the designer's table caches
            using (MDEntityClient caches = MDEntityClient.Build("mdTableCache_Edit"))
            {
                // The table-cache entity is opened on the mdForm row alone, so RemoveCache acts on
                // that one table's cache.
                caches.Open(new TWhereInfo("Table_Name", TWhereOperator.Equal, "mdForm"));
                caches.ExecuteFunction("RemoveCache", new FunctionClientContext());
            }
            // FormDefine is read again only after RemoveCache; the test expects it to give the
            // title saved above rather than the one it held before.
            Assert.Equal(title, FormDefine.GetByID(form).Title);
        }

        [Fact]
        public void TheClientAndServerCachesAreListedAndATableCacheIsRefreshed()
        {
            // An item with a known name is put in the memory cache, so the client's cache list has
            // a definite entry to find.
            MemCacheService.Add(false, "ScreenDesignerTests", "a cached value", 60, MemCacheItemOption.NoStorage);
            using (MDEntityClient caches = MDEntityClient.Build("mdCacheManage_Client"))
            {
                caches.ExecuteFunction("GetCacheInfo", new FunctionClientContext());
                Assert.Single(caches.MTable.Select("CacheName = 'ScreenDesignerTests'"));
            }
            using (MDEntityClient caches = MDEntityClient.Build("mdCacheManage_Server"))
            {
                caches.ExecuteFunction("GetCacheInfo", new FunctionClientContext());
                // The server's list must name the pool entry of this very entity, matched exactly
                // as spelled.
                Assert.Single(caches.MTable.Select("CacheName = 'EntitySeverPool_mdCacheManage_Server'"));
            }
            // a form's title changed in the designer shows once the table of the forms is refreshed in the table caches
            int form = FormDefine.GetByName("mdControlType.Edit", true).ID;
            using (MDEntityClient forms = MDEntityClient.Build("mdForm_List"))
            {
                forms.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, form));
                // The title is a fixed text here, so repeated runs write the same value; the test
                // only needs it to reach FormDefine.
                forms.MTable.Rows[0]["Form_Title"] = "Control types+";
                Assert.True(forms.ApplyUpdate(true));
            }
            using (MDEntityClient caches = MDEntityClient.Build("mdTableCache_Edit"))
            {
                caches.Open(new TWhereInfo("Table_Name", TWhereOperator.Equal, "mdForm"));
                // RefreshCurrentTable is used instead of RemoveCache; the test expects the
                // reloaded mdForm cache to give FormDefine the new title.
                caches.ExecuteFunction("RefreshCurrentTable", new FunctionClientContext());
            }
            Assert.Equal("Control types+", FormDefine.GetByID(form).Title);
        }

        [Fact]
        public void AMenuEntryEditedInTheDesignerShowsInTheMainMenuOnceTheCacheOfTheMenusIsStale()
        {
            using (MDEntityClient menus = MDEntityClient.Build("mdMenu_Edit"))
            {
                // Menu_ID 9905733 is opened directly, and the test relies on that row being
                // present.
                menus.Open(new TWhereInfo("Menu_ID", TWhereOperator.Equal, 9905733));
                // an entry's form is picked in the forms' seek form
                Assert.Equal("mdForm_Ref.Help", menus.MTable.GetField("Form_ID").TDefine.RefTable.GetSelectForm().Form_Name);
                menus.MTable.Rows[0]["Menu_Title"] = "Icons+";
                Assert.True(menus.ApplyUpdate(true));
            }
            // mdMenu is made stale after the save and before mdMainMenu is built, so the main menu
            // reads the edited title and not a cached copy.
            DBCacheService.SetStale("mdMenu");
            using (MDEntityClient main = MDEntityClient.Build("mdMainMenu"))
            {
                main.Open();
                // The main menu's mdMenu table is searched by the same ID, so the edited title
                // must show there.
                Assert.Equal("Icons+", main.GetTable("mdMenu").Select("Menu_ID = 9905733")[0]["Menu_Title"]);
            }
        }

        [Fact]
        public void AnIconLoadedIntoTheModelIsKeptAndTheIconListGivesItAnIndex()
        {
            // bin holds an .ico file and png a PNG of the same blank 16x16 bitmap, so both formats
            // are loaded and looked up.
            byte[] bin, png;
            // GetHicon creates an icon handle from the bitmap, and Icon.FromHandle wraps it so it
            // can be saved as an .ico stream.
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(16, 16))
            using (System.Drawing.Icon icon = System.Drawing.Icon.FromHandle(image.GetHicon()))
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            using (System.IO.MemoryStream pngStream = new System.IO.MemoryStream())
            {
                icon.Save(stream);
                bin = stream.ToArray();
                image.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                png = pngStream.ToArray();
            }
            object pngID;
            using (MDEntityClient icons = MDEntityClient.Build("mdIcon_Edit"))
            {
                // OpenEmpty gives a master table with no rows, so the new icon group is its only
                // row.
                icons.MTable.OpenEmpty();
                ((System.Data.DataRowView)icons.MTable.DefaultSource.AddNew(true)).Row["IconGroup_Name"] = "Tests";
                // The group row is committed and saved in its own ApplyUpdate before any icon is
                // added under it.
                icons.MTable.DefaultSource.EndEdit();
                Assert.True(icons.ApplyUpdate(true));
                // New icons are added through the binding source of the same entity's mdIcon
                // table.
                TBindSource source = icons.GetTable("mdIcon").DefaultSource;
                System.Data.DataRow row = ((System.Data.DataRowView)source.AddNew(true)).Row;
                row["Icon_Name"] = "ScreenDesignerTests";
                row["ImageBin"] = bin;
                source.EndEdit();
                // an image file (PNG) loaded as an icon
                System.Data.DataRow pngRow = ((System.Data.DataRowView)source.AddNew(true)).Row;
                pngRow["Icon_Name"] = "ScreenDesignerTests.png";
                pngRow["ImageBin"] = png;
                source.EndEdit();
                Assert.True(icons.ApplyUpdate(true));
                // Icon_ID is read only after the second ApplyUpdate, when the saved row holds its
                // ID.
                pngID = pngRow["Icon_ID"];
            }
            // mdIcon is made stale so that the TIconList instances built below load the icons just
            // saved.
            DBCacheService.SetStale("mdIcon");
            // GetIndex is tried by name and then by ID; a negative index counts as not found.
            Assert.True(new TIconList(IconSizeCode.Size16x16).GetIndex("ScreenDesignerTests") >= 0);
            Assert.True(new TIconList(IconSizeCode.Size16x16).GetIndex(TConvert.ToInt(pngID)) >= 0);
            // a menu entry's Icon_ID refers to the icons (picked in their seek form) and shows the icon's name
            using (MDEntityClient menus = MDEntityClient.Build("mdMenu_Edit"))
            {
                object text = null;
                // FormatValue returns whether it formatted and fills text through its ref
                // parameter; the value given is the PNG icon's ID, so the text must be that icon's
                // name.
                Assert.True(menus.GetTable("mdMenu").Fields["Icon_ID"].FormatValue(null, null, ref text, pngID));
                Assert.Equal("ScreenDesignerTests.png", text);
            }
        }

        [Fact]
        public void TheQueryOfAFormListsTheQueriableFieldsOfItsEntity()
        {
            using (MDEntityClient forms = MDEntityClient.Build("mdForm_List"))
            using (MDEntityClient query = MDEntityClient.Build("mdQueryTable"))
            {
                // The query entity gets the forms entity's definition and master table through
                // Props before Open runs, so Open has a table whose fields it can list.
                query.Props.SetValue("Entity_Table", forms.Define);
                query.Props.SetValue("MTable", forms.MTable);
                query.ExecuteFunction("Open", new FunctionClientContext());
                Assert.NotEmpty(query.DTable.Select("Field_Name = 'Form_Name'"));
            }
        }
    }
}
