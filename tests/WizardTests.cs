/*
 * Drives the post-installation wizard end to end the way a user would, checking each page, the
 * branch between a new and an older repository, and what Finish writes. The tests build forms
 * directly or reach them through the Wizard helper, which opens the main form, presses Next, reads
 * the current page and fields, and answers any dialogs. Calls that raise message boxes are wrapped
 * in Wizard.Answering or Wizard.Next, and the returned list is compared to "caption: text"
 * entries. A fresh database from Wizard.NewDatabase is checked afterwards with Wizard.Sql,
 * alongside the connection files and the log.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.JTX.Utilities;
using ESRI.ArcGIS.JTXUI.Forms;
using JTXPostInstallation.Properties;
using Xunit;

namespace JTXPostInstallation.Tests
{
    /// <summary>The wizard's jobs, one test each, as a user goes through MainForm.</summary>
    public class WizardTests
    {
        [Fact]
        public void StartEndsAtTheLicenceMessage()
        {
            // Main is non-public and static, so it is found by reflection on the assembly that
            // holds MainForm.
            MethodInfo main = typeof(MainForm).Assembly.GetType("JTXPostInstallation.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // The form count is taken first so the last assertion shows that Main closes every
            // form it opened after the licence check fails.
            int openForms = Application.OpenForms.Count;
            // Passing null as the argument array only works because Main takes no parameters; the
            // expected list holds a single licence-failure message and nothing after it.
            var seen = Wizard.Answering(() => main.Invoke(null, null));
            Assert.Equal(new[] { Resources.MsgLicenseFailure + ": " + Resources.MsgNotLicensed }, seen);
            Assert.Equal(openForms, Application.OpenForms.Count);
        }

        [Fact]
        public void ConnectionPageIsPrefilledValidatedAndStaysOnAFailedConnection()
        {
            string db = Wizard.NewDatabase();
            // The connection must be stored before MainForm is built, since the first page reads
            // its initial values when it is created.
            JTXUtilities.StoreConnProp(Wizard.Props(db), null);
            MainForm form = new MainForm();
            form.Show();
            ConnectionProperties page = (ConnectionProperties)Wizard.Page(form);
            IPropertySet props = page.GetProperties();
            Assert.Equal(db, props.GetProperty("DATABASE"));
            // The stored password comes back empty here, and the last part of the Finish test
            // shows it is not kept in the stored properties either.
            Assert.Equal("", props.GetProperty("PASSWORD"));

            // The private timer handler is called directly with a null sender, so validation runs
            // at once instead of waiting for the timer to fire.
            Wizard.Call(form, "m_validationTimer_Tick", null, EventArgs.Empty);
            Assert.True(Wizard.Button(form, "button_next").Enabled);
            // Clearing USER alone is enough to make the page invalid, which disables Next on the
            // following tick.
            props.SetProperty("USER", "");
            page.SetProperties(props);
            Wizard.Call(form, "m_validationTimer_Tick", null, EventArgs.Empty);
            Assert.False(Wizard.Button(form, "button_next").Enabled);

            page.SetProperties(Wizard.Props(db, "wrong password"));
            // With a wrong password, Next shows one connection error and the wizard stays on the
            // same page object.
            var seen = Wizard.Next(form);
            Assert.Equal(new[] { Resources.MsgConnectionError + ": " + Resources.MsgConnectionFailed }, seen);
            Assert.Same(page, Wizard.Page(form));
        }

        [Fact]
        public void NewRepositoryGetsItsPagesWithBackAndFinish()
        {
            // An empty database has no jtx_jobs table, so the wizard takes the new-repository
            // path: keyword page, then area of interest.
            MainForm form = Wizard.Open(Wizard.Props(Wizard.NewDatabase()));
            Button next = Wizard.Button(form, "button_next"), back = Wizard.Button(form, "button_back");
            Wizard.Next(form);
            Assert.IsType<ConfigurationKeywordControl>(Wizard.Page(form));
            Wizard.Next(form);
            Assert.IsType<AOIControl>(Wizard.Page(form));
            // Next is disabled on the area-of-interest page because no spatial reference has been
            // chosen yet.
            Assert.False(next.Enabled);
            back.PerformClick();
            Assert.IsType<ConfigurationKeywordControl>(Wizard.Page(form));
            back.PerformClick();
            // On the first page Back is disabled, so two Back presses from the area-of-interest
            // page reach the start.
            Assert.False(back.Enabled);

            // The last new-repository page is the add-connection page; Back from it gives the
            // data-import page, and the Next button reads Finish only on the last page.
            form = Wizard.ToLastNewPage(Wizard.NewDatabase());
            Assert.IsType<AddConnectionControl>(Wizard.Page(form));
            Assert.Equal(Resources.LabelFinish, Wizard.Button(form, "button_next").Text);
            Wizard.Button(form, "button_back").PerformClick();
            Assert.IsType<DataImportControl>(Wizard.Page(form));
            Assert.Equal(Resources.LabelNext, Wizard.Button(form, "button_next").Text);
        }

        [Fact]
        public void RepositoryWithJobsTableGetsTheUpgradePages()
        {
            string db = Wizard.NewDatabase();
            // A jtx_jobs table is enough to mark the database as an older repository, which
            // switches the wizard to the upgrade pages.
            Wizard.Sql(db, "CREATE TABLE jtx_jobs (objectid serial PRIMARY KEY, job_id integer)");
            MainForm form = Wizard.Open(Wizard.Props(db));
            Wizard.Next(form);
            Assert.IsType<UpgradeDBControl>(Wizard.Page(form));
            Wizard.Next(form);
            Control import = Wizard.Page(form);
            Assert.IsType<DataImportControl>(import);
            // In upgrade mode the import page is relabelled as merge options and only the
            // no-configuration choice stays visible.
            Assert.Equal(Resources.MergeOptionsTitle, Wizard.Get<GroupBox>(import, "groupBox1").Text);
            Assert.False(Wizard.Get<RadioButton>(import, "radioButton_quickConfig").Visible);
            Assert.False(Wizard.Get<RadioButton>(import, "radioButton_custom").Visible);
            Assert.True(Wizard.Get<RadioButton>(import, "radioButton_noConfig").Visible);
            Wizard.Next(form);
            Assert.IsType<AddConnectionControl>(Wizard.Page(form));
        }

        [Fact]
        public void KeywordPagesStartAtDefaultsAndNeedAKeyword()
        {
            // The array type shows that UpgradeDBControl derives from ConfigurationKeywordControl,
            // so both share the DEFAULTS keyword and the rule that an empty keyword is invalid.
            foreach (ConfigurationKeywordControl page in new[] { new ConfigurationKeywordControl(), new UpgradeDBControl() })
            {
                Assert.Equal("DEFAULTS", page.ConfigurationKeyword);
                Assert.True(page.IsValid);
                Wizard.Get<TextBox>(page, "textBox_keyword").Text = "";
                Assert.False(page.IsValid);
            }
        }

        [Fact]
        public void AreaOfInterestPageShowsTheChoiceAndKeepsItWhenCancelled()
        {
            AOIControl page = new AOIControl();
            Button browse = Wizard.Get<Button>(page, "button_browseSR");
            // The page is invalid until a spatial reference has been picked.
            Assert.False(page.IsValid);
            // The second argument acts on the dialog that Browse opens; here it chooses a
            // reference by name, and the next call cancels the dialog instead.
            Wizard.Answering(() => browse.PerformClick(), Wizard.Choose("NAD 1983 UTM Zone 11N"));
            Assert.True(page.IsValid);
            Assert.Equal("NAD 1983 UTM Zone 11N", Wizard.Get<TextBox>(page, "textBox_sr").Text);
            Wizard.Answering(() => browse.PerformClick(), f => f.DialogResult = DialogResult.Cancel);
            // Cancelling leaves both the stored reference and the text box showing the earlier
            // choice.
            Assert.Equal("NAD 1983 UTM Zone 11N", page.AOISpatialReference.Name);
            Assert.Equal("NAD 1983 UTM Zone 11N", Wizard.Get<TextBox>(page, "textBox_sr").Text);
        }

        [Fact]
        public void ImportOptionsGiveTheirFileAndDescription()
        {
            DataImportControl page = new DataImportControl();
            // Upgrade is set to false first, so all four configuration choices are visible; the
            // minimal configuration is the default choice.
            page.Upgrade = false;
            Assert.True(Wizard.Get<RadioButton>(page, "radioButton_quickConfig").Visible);
            Assert.True(Wizard.Get<RadioButton>(page, "radioButton_custom").Visible);
            TextBox desc = Wizard.Get<TextBox>(page, "txtImportDesc");
            // Built-in choices map to files under the schema folder, and both files must exist on
            // disk.
            Assert.Equal(Utilities.GetSchemaFileLocation(Resources.FileJTXMinConfiguration), page.ConfigFile);
            Assert.True(File.Exists(page.ConfigFile));
            Assert.Equal(Resources.ConfigDescMinConfig, desc.Text);

            Wizard.Get<RadioButton>(page, "radioButton_quickConfig").Checked = true;
            Assert.Equal(Utilities.GetSchemaFileLocation(Resources.FileJTXQuickStartConfiguration), page.ConfigFile);
            Assert.True(File.Exists(page.ConfigFile));
            Assert.Equal(Resources.ConfigDescQuickConfig, desc.Text);

            Wizard.Get<RadioButton>(page, "radioButton_noConfig").Checked = true;
            // Choosing no configuration gives a null file, not an empty string.
            Assert.Null(page.ConfigFile);
            Assert.Equal(Resources.ConfigDescNoConfig, desc.Text);

            Wizard.Get<RadioButton>(page, "radioButton_custom").Checked = true;
            Assert.Equal(Resources.ConfigDescCustomConfig, desc.Text);
            Assert.True(Wizard.Get<Button>(page, "button_browseConfig").Enabled);
            // The custom choice is invalid until a path is typed, and the path is not checked for
            // existence; any other choice disables Browse again.
            Assert.False(page.IsValid);
            Wizard.Get<TextBox>(page, "textBox_customConfig").Text = "/some/config.xml";
            Assert.True(page.IsValid);
            Assert.Equal("/some/config.xml", page.ConfigFile);
            Wizard.Get<RadioButton>(page, "radioButton_minConfig").Checked = true;
            Assert.Equal(Resources.ConfigDescMinConfig, desc.Text);
            Assert.False(Wizard.Get<Button>(page, "button_browseConfig").Enabled);
        }

        [Fact]
        public void AddConnectionPageDefaultsValidatesAndRefusesABadAlias()
        {
            string db = Wizard.NewDatabase();
            MainForm form = Wizard.ToLastNewPage(db);
            AddConnectionControl page = (AddConnectionControl)Wizard.Page(form);
            // Both the alias and the repository name default to the port and user joined by an
            // underscore.
            Assert.Equal(Wizard.Port + "_" + Wizard.User, page.ConnectionAlias);
            Assert.Equal(Wizard.Port + "_" + Wizard.User, page.RepositoryName);
            Assert.True(page.AddConnection);
            Assert.False(page.SetAsDefault);

            page.ConnectionAlias = "";
            Assert.False(page.IsValid);
            // Unchecking add-connection disables the alias and default controls and makes an empty
            // alias acceptable; the repository name is still required.
            Wizard.Get<CheckBox>(page, "checkBox_addConnection").Checked = false;
            Assert.False(Wizard.Get<TextBox>(page, "textBox_alias").Enabled);
            Assert.False(Wizard.Get<CheckBox>(page, "checkBox_setAsDefault").Enabled);
            Assert.True(page.IsValid);
            page.RepositoryName = "";
            Assert.False(page.IsValid);

            page.RepositoryName = "repository";
            Wizard.Get<CheckBox>(page, "checkBox_addConnection").Checked = true;
            page.ConnectionAlias = "bad:alias";
            // An alias containing a colon is refused on Finish with an empty caption, the page
            // stays, and the zero count shows nothing was written to the database.
            var seen = Wizard.Next(form);
            Assert.Equal(new[] { ": " + Resources.ErrorInvalidAlias }, seen);
            Assert.Same(page, Wizard.Page(form));
            Assert.Equal(0L, Wizard.Sql(db, "SELECT count(*) FROM pg_tables WHERE tablename = 'jtx_jobs'"));
        }

        [Fact]
        public void FinishOnANewRepositoryCreatesEverything()
        {
            string db = Wizard.NewDatabase();
            // The extra argument picks the spatial reference on the way to the last page, and the
            // assertion on the aoi feature class later reads it back.
            MainForm form = Wizard.ToLastNewPage(db, "GCS North American 1983");
            AddConnectionControl page = (AddConnectionControl)Wizard.Page(form);
            page.ConnectionAlias = "new_" + db;
            Wizard.Get<CheckBox>(page, "checkBox_setAsDefault").Checked = true;
            // A successful Finish raises no message boxes at all.
            Assert.Empty(Wizard.Next(form));

            Assert.Equal(Resources.MsgSucceeded, Wizard.Get<Label>(Wizard.Completion(form), "label_status").Text);
            Assert.Equal(Resources.LabelClose, Wizard.Button(form, "button_next").Text);
            // The C# string "jtx\\_%" reaches SQL as jtx\_%, so the underscore is matched
            // literally and nine tables whose names start with "jtx_" must exist.
            Assert.Equal(9L, Wizard.Sql(db, "SELECT count(*) FROM pg_tables WHERE tablename LIKE 'jtx\\_%'"));
            Assert.Equal("GCS North American 1983", Wizard.Sql(db, "SELECT spatial_reference FROM gdb_featureclasses WHERE name = 'aoi'"));
            Assert.Equal(2L, Wizard.Sql(db, "SELECT count(*) FROM jtx_statuses"));
            // The user running the wizard is added as an administrator.
            Assert.Equal(true, Wizard.Sql(db, "SELECT is_admin FROM jtx_users WHERE username = '" + Environment.UserName + "'"));
            Assert.Equal(page.RepositoryName, Wizard.Sql(db, "SELECT property_value FROM jtx_properties WHERE property_name = 'REPOSITORY_NAME'"));

            string connection = Path.Combine(Wizard.ConnectionsFolder, page.ConnectionAlias + ".jtc");
            Assert.Contains("DATABASE=" + db, File.ReadAllText(connection));
            // Because set-as-default was checked, the ActiveDatabase file holds exactly the new
            // alias.
            Assert.Equal(page.ConnectionAlias, File.ReadAllText(Path.Combine(Wizard.ConnectionsFolder, "ActiveDatabase")));
            IPropertySet stored = JTXUtilities.RetrieveConnProps(null);
            Assert.Equal(db, stored.GetProperty("DATABASE"));
            Assert.Null(stored.GetProperty("PASSWORD"));

            string log = File.ReadAllText(Wizard.LogFile);
            Assert.Contains("Created table JTX_USERS", log);
            Assert.Contains("Feature class AOI successfully created", log);
            Assert.Contains("Connection created", log);
        }

        [Fact]
        public void FinishOnAnOlderRepositoryUpgradesRemapsAndMerges()
        {
            string db = Wizard.NewDatabase();
            // The setup builds an older repository: a jobs table, one status row named Created,
            // and an aoi table without the two columns the upgrade adds.
            using (var conn = Wizard.Connect(db))
                new Npgsql.NpgsqlCommand(
                    "CREATE TABLE jtx_jobs (objectid serial PRIMARY KEY, job_id integer);" +
                    "CREATE TABLE jtx_statuses (objectid serial PRIMARY KEY, guid varchar(38), name varchar(255), description varchar(1024));" +
                    "INSERT INTO jtx_statuses (guid, name) VALUES ('{50CF4F6D-CC8A-4253-9A68-C9636BA4E5DD}', 'Created');" +
                    "CREATE TABLE aoi (objectid serial PRIMARY KEY, job_id integer, shape bytea);" +
                    "CREATE TABLE gdb_featureclasses (name varchar(128) PRIMARY KEY, geometry_type integer, spatial_reference varchar(255));" +
                    "INSERT INTO gdb_featureclasses VALUES ('aoi', 4, 'WGS 1984')", conn).ExecuteNonQuery();
            MainForm form = Wizard.Open(Wizard.Props(db));
            // Three presses of Next go from the connection page to the upgrade page, the
            // merge-options page, and the add-connection page.
            Wizard.Next(form);
            Wizard.Next(form);
            Wizard.Next(form);
            AddConnectionControl page = (AddConnectionControl)Wizard.Page(form);
            page.ConnectionAlias = "upgraded_" + db;
            // The remapped status is also in the minimal configuration: the conflicts dialog opens, OK keeps the file's row.
            var seen = Wizard.Next(form);
            Assert.Single(seen);
            // The Created row now carries the configuration file's guid in place of the one
            // inserted above.
            Assert.Equal("{a8729dfe-f9f7-41e3-8db8-b40332528ba6}", Wizard.Sql(db, "SELECT guid FROM jtx_statuses WHERE name = 'Created'"));

            Assert.Equal(Resources.MsgSucceeded, Wizard.Get<Label>(Wizard.Completion(form), "label_status").Text);
            // The upgrade adds both the object_modified and last_sync columns to aoi.
            Assert.Equal(2L, Wizard.Sql(db, "SELECT count(*) FROM information_schema.columns WHERE table_name = 'aoi' AND column_name IN ('object_modified', 'last_sync')"));
            Assert.Equal(2L, Wizard.Sql(db, "SELECT count(*) FROM jtx_statuses"));
            // Merging also fills in the description that the older row lacked.
            Assert.Equal("The job has been created.", Wizard.Sql(db, "SELECT description FROM jtx_statuses WHERE name = 'Created'"));
            Assert.Equal(true, Wizard.Sql(db, "SELECT is_admin FROM jtx_users WHERE username = '" + Environment.UserName + "'"));
            Assert.True(File.Exists(Path.Combine(Wizard.ConnectionsFolder, page.ConnectionAlias + ".jtc")));
        }

        [Fact]
        public void CancelledConflictsFallBackToTheMinimalConfiguration()
        {
            string db = Wizard.NewDatabase();
            string custom = Path.Combine(Path.GetTempPath(), db + ".xml");
            // The custom file adds a status and rows for a table the schema does not have.
            File.WriteAllText(custom, "<JTXConfiguration><JTX_STATUSES><Row GUID=\"{1}\" NAME=\"Mine\" /></JTX_STATUSES><NO_SUCH_TABLE><Row A=\"1\" /></NO_SUCH_TABLE></JTXConfiguration>");
            MainForm form = Wizard.ToLastNewPage(db);
            Wizard.Button(form, "button_back").PerformClick();
            Wizard.Get<RadioButton>(Wizard.Page(form), "radioButton_custom").Checked = true;
            Wizard.Get<TextBox>(Wizard.Page(form), "textBox_customConfig").Text = custom;
            // This Next moves from the import page to the add-connection page; the one after it
            // runs Finish.
            Wizard.Next(form);
            // Cancelling the conflicts dialog is the second of two messages, after which the
            // custom rows are dropped and the minimal configuration's two statuses are loaded
            // instead.
            var seen = Wizard.Next(form, f => f.DialogResult = DialogResult.Cancel);
            Assert.Equal(2, seen.Count);
            Assert.Equal(Resources.ImportConfigConflictsCaption + ": " + Resources.ImportConfigConflicts, seen[1]);
            Assert.Equal(0L, Wizard.Sql(db, "SELECT count(*) FROM jtx_statuses WHERE name = 'Mine'"));
            Assert.Equal(2L, Wizard.Sql(db, "SELECT count(*) FROM jtx_statuses"));
            Assert.Equal(Resources.MsgSucceeded, Wizard.Get<Label>(Wizard.Completion(form), "label_status").Text);
        }

        [Fact]
        public void CompletionPageTellsTheOutcomeAndOffersTheLog()
        {
            File.WriteAllText(Wizard.LogFile, "the log");
            PostInstallComplete page = new PostInstallComplete(false, Wizard.LogFile);
            Assert.Equal(Resources.MsgFailed, Wizard.Get<Label>(page, "label_status").Text);
            Button viewLog = Wizard.Get<Button>(page, "button_viewLog");
            // The View Log button keeps the log path in its Tag, so reading that file gives back
            // what was written.
            Assert.Equal("the log", File.ReadAllText((string)viewLog.Tag));
            Assert.Equal(Resources.MsgSucceeded, Wizard.Get<Label>(new PostInstallComplete(true, Wizard.LogFile), "label_status").Text);
        }

        [Fact]
        public void HelpOpensThePostInstallTopic()
        {
            string record = Path.Combine(Path.GetTempPath(), "help-" + Guid.NewGuid());
            string viewer = record + ".sh";
            // The script writes the arguments it receives into the record file, and the test then
            // reads that file to see which topic was requested.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + record + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            // The help viewer is pointed at the script, so pressing Help runs it instead of
            // opening a real viewer.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            MainForm form = Wizard.Open(null);
            Wizard.Button(form, "button_help").PerformClick();
            // The viewer runs in its own process, so the test polls up to 50 times at 100 ms,
            // about five seconds, for the record file.
            for (int i = 0; i < 50 && !File.Exists(record); i++)
                Thread.Sleep(100);
            string args = File.ReadAllText(record);
            Assert.Contains("JTX.chm", args);
            Assert.Contains("JTX_PostInstall_GetStarted.htm", args);
        }

        [Fact]
        public void CancelClosesTheWizard()
        {
            MainForm form = Wizard.Open(null);
            Wizard.Button(form, "button_cancel").PerformClick();
            // Cancel sets the dialog result to Cancel and hides the form.
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
            Assert.False(form.Visible);
        }

        [Fact]
        public void FinishWithoutASpatialReferenceFails()
        {
            MainForm form = Wizard.Open(Wizard.Props(Wizard.NewDatabase()));
            // Two Next presses stop on the area-of-interest page with no reference chosen; Next is
            // disabled there, so the private PerformPostInstall is called directly.
            Wizard.Next(form);
            Wizard.Next(form);
            var seen = Wizard.Answering(() => Wizard.Call(form, "PerformPostInstall"));
            Assert.Equal(new[] { Resources.MsgErrorCaption + ": " + Resources.MsgUndefinedSpatialReference }, seen);
            // The undefined reference is reported in a dialog, and the completion page then shows
            // the failed status.
            Assert.Equal(Resources.MsgFailed, Wizard.Get<Label>(Wizard.Completion(form), "label_status").Text);
        }

        [Fact]
        public void AnExceptionDuringFinishIsShownAndLogged()
        {
            string db = Wizard.NewDatabase();
            MainForm form = Wizard.ToLastNewPage(db);
            Wizard.Button(form, "button_back").PerformClick();
            Wizard.Get<RadioButton>(Wizard.Page(form), "radioButton_custom").Checked = true;
            // A custom path that does not exist passes page validation but fails during Finish.
            Wizard.Get<TextBox>(Wizard.Page(form), "textBox_customConfig").Text = "/no/such/configuration.xml";
            Wizard.Next(form);
            var seen = Wizard.Next(form);
            Assert.Single(seen);
            Assert.StartsWith(Resources.MsgErrorCaption + ": ", seen[0]);
            Assert.Contains("EXCEPTION: ", File.ReadAllText(Wizard.LogFile));
            // The exception is shown in a single error dialog and logged with an EXCEPTION marker,
            // and no completion page is shown.
            Assert.Null(Wizard.Completion(form));
        }
    }
}
