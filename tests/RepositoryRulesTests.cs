/*
 * Integration tests that each build a fresh PostgreSQL repository through Wizard, run one
 * PostInstaller step or the wizard itself, and then check the outcome with SQL queries or the log
 * file. Repository creates the tables before any seed rows go in, so the seed SQL can insert into
 * them.
 */
using System;
using System.IO;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.JTX;
using JTXPostInstallation.Properties;
using Xunit;

namespace JTXPostInstallation.Tests
{
    /// <summary>The rules that Finish rests on, each on a fresh repository.</summary>
    public class RepositoryRulesTests
    {
        /// <summary>
        /// Upgrades db to the default schema and returns its connection properties; a false result
        /// from the upgrade fails the test before any seed SQL runs, and a null sql skips seeding.
        /// </summary>
        private static IPropertySet Repository(string db, string sql)
        {
            IPropertySet props = Wizard.Props(db);
            Assert.True(new JTXDatabaseUpgradeManager().UpgradeDatabase(Utilities.GetWorkspace(props), "DEFAULTS", Path.GetTempFileName(), db));
            if (sql != null)
                Wizard.Sql(db, sql);
            return props;
        }

        [Fact]
        public void OldGuidsAreNotRemappedOntoOnesAlreadyPresent()
        {
            string db = Wizard.NewDatabase();
            // Seeds three privileges, one with the old GUID, one that already holds a GUID under
            // the name new, and one with an upper-case GUID, plus a cross-reference to the old
            // one. The test expects the old row to stay as it is because its target already
            // exists, the reference to move onto the existing GUID, and the upper-case GUID to be
            // remapped anyway.
            IPropertySet props = Repository(db,
                "INSERT INTO jtx_privileges (guid, name) VALUES ('{561e50e4-15f1-4f85-9d05-9d4d2483f985}', 'old'), ('{2220611a-2b5b-4b50-80ce-c3e0ed25d5f9}', 'new'), ('{476F673A-34AA-4009-9DF0-7D9DB1CF3FCD}', 'upper');" +
                "INSERT INTO jtx_priv_xref (priv_uid, group_id) VALUES ('{561e50e4-15f1-4f85-9d05-9d4d2483f985}', 1)");
            PostInstaller.UpdateGUIDs(props);
            Assert.Equal("{561e50e4-15f1-4f85-9d05-9d4d2483f985}", Wizard.Sql(db, "SELECT guid FROM jtx_privileges WHERE name = 'old'"));
            Assert.Equal("{7dc5b0f5-5b33-4191-9f82-2a7c23c3ceb8}", Wizard.Sql(db, "SELECT guid FROM jtx_privileges WHERE name = 'upper'"));
            Assert.Equal("{2220611a-2b5b-4b50-80ce-c3e0ed25d5f9}", Wizard.Sql(db, "SELECT priv_uid FROM jtx_priv_xref"));
        }

        [Fact]
        public void AnExistingUserIsPromotedAndANewAdministratorGetsTheNextFreeFullName()
        {
            string minimal = Utilities.GetSchemaFileLocation(Resources.FileJTXMinConfiguration);
            string db = Wizard.NewDatabase();
            // The seeded user's name is stored upper-cased, so a count of 1 afterwards shows that
            // the import matched this row instead of adding a second user.
            PostInstaller.ImportConfiguration(Repository(db, string.Format(
                "INSERT INTO jtx_users (username, full_name, is_admin) VALUES ('{0}', 'Me', false)", Environment.UserName.ToUpper())), minimal, true);
            Assert.Equal(1L, Wizard.Sql(db, "SELECT count(*) FROM jtx_users"));
            Assert.Equal(true, Wizard.Sql(db, "SELECT is_admin FROM jtx_users WHERE full_name = 'Me'"));

            db = Wizard.NewDatabase();
            // Because ADMINISTRATOR and administrator1 are taken, with case ignored, the expected
            // full name for the new administrator is Administrator2.
            PostInstaller.ImportConfiguration(Repository(db,
                "INSERT INTO jtx_users (username, full_name) VALUES ('a', 'ADMINISTRATOR'), ('b', 'administrator1')"), minimal, true);
            Assert.Equal("Administrator2", Wizard.Sql(db, string.Format("SELECT full_name FROM jtx_users WHERE username = '{0}'", Environment.UserName)));
        }

        [Fact]
        public void AnUnknownKeywordGivesTheFailedPageWithItsReasonLogged()
        {
            string db = Wizard.NewDatabase();
            MainForm form = Wizard.ToLastNewPage(db, keyword: "no_such_space");
            // An empty list means no modal window opened on this step; the failure is expected
            // only on the completion page's status label and in the log.
            Assert.Empty(Wizard.Next(form));
            Assert.Equal(Resources.MsgFailed, Wizard.Get<System.Windows.Forms.Label>(Wizard.Completion(form), "label_status").Text);
            string log = File.ReadAllText(Wizard.LogFile);
            Assert.Contains("tablespace \"no_such_space\" does not exist", log);
            Assert.Contains("Failed creating the database tables", log);
        }
    }
}
