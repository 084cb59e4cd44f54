/*
 * Drives the wizard form the way a user does and gives each case its own throw-away PostgreSQL
 * database. Private fields and methods of the forms are reached by reflection through Get and
 * Call. Answering polls with a timer for modal windows opened during an action and answers them,
 * so a blocking dialog doesn't stall a test. Next, ToLastNewPage and Completion build on these to
 * step through pages and read the result, while Sql and Props point the checks and the program at
 * the same database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.JTXUI.Forms;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JTXPostInstallation.Tests
{
    /// <summary>Drives the wizard as a user does, on a fresh PostgreSQL database per case.</summary>
    internal static class Wizard
    {
        /// <summary>
        /// Connection settings come from the standard PostgreSQL environment variables and fall
        /// back to a local server.
        /// </summary>
        internal static readonly string Server = Environment.GetEnvironmentVariable("PGHOST") ?? "localhost";
        internal static readonly string Port = Environment.GetEnvironmentVariable("PGPORT") ?? "5432";
        internal static readonly string User = Environment.GetEnvironmentVariable("PGUSER") ?? "jtx";
        internal static readonly string Password = Environment.GetEnvironmentVariable("PGPASSWORD") ?? "jtx";
        /// <summary>
        /// Counts the databases this process has made. The assembly attribute runs the cases one at
        /// a time, partly because this counter, the open-forms scan and the log file are shared.
        /// </summary>
        private static int s_databases;

        internal static string NewDatabase()
        {
            // The process id plus this counter keeps names apart: the third database of process
            // 4242 is jtx_test_4242_3. A leftover database with the same name is dropped first.
            string name = "jtx_test_" + System.Diagnostics.Process.GetCurrentProcess().Id + "_" + (++s_databases);
            using (NpgsqlConnection conn = Connect("postgres"))
            {
                new NpgsqlCommand("DROP DATABASE IF EXISTS " + name, conn).ExecuteNonQuery();
                new NpgsqlCommand("CREATE DATABASE " + name, conn).ExecuteNonQuery();
            }
            return name;
        }

        internal static NpgsqlConnection Connect(string database)
        {
            NpgsqlConnection conn = new NpgsqlConnection(string.Format(
                "Host={0};Port={1};Username={2};Password={3};Database={4};Pooling=false", Server, Port, User, Password, database));
            conn.Open();
            return conn;
        }

        internal static object Sql(string database, string sql)
        {
            using (NpgsqlConnection conn = Connect(database))
                return new NpgsqlCommand(sql, conn).ExecuteScalar();
        }

        internal static IPropertySet Props(string database, string password = null)
        {
            // The keys match the names that ConnectionProperties reads; the port goes in as
            // INSTANCE, and VERSION is left unset.
            IPropertySet props = new PropertySetClass();
            props.SetProperty("SERVER", Server);
            props.SetProperty("INSTANCE", Port);
            props.SetProperty("DATABASE", database);
            props.SetProperty("USER", User);
            props.SetProperty("PASSWORD", password ?? Password);
            return props;
        }

        internal static T Get<T>(object o, string field)
        {
            // GetField with NonPublic doesn't see private fields declared on a base class, so each
            // type up the chain is searched in turn.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(field);
        }

        internal static object Call(object o, string method, params object[] args)
        {
            // Passing a Type calls a static method on it with no target; any other object is used
            // as the instance.
            Type t = o as Type ?? o.GetType();
            return t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .Invoke(o is Type ? null : o, args);
        }

        /// <summary>Runs the action while answering each modal window that opens: the next handler, else OK.
        /// Returns each window's caption and text as "caption: text".</summary>
        internal static List<string> Answering(Action action, params Action<Form>[] handlers)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            // This Windows Forms timer ticks on the UI thread whenever messages are pumped,
            // including inside a modal dialog's own loop, so it can answer a dialog while the
            // action is still blocked in ShowDialog.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The collection is copied first because answering a form can close it during the
                // loop; handled makes each modal window count once even though it stays open over
                // several ticks.
                foreach (Form form in new List<Form>(OpenForms()))
                    if (form.Modal && handled.Add(form))
                    {
                        seen.Add(form.Text + ": " + MessageText(form));
                        // Handlers go to windows in the order the windows appear: with two
                        // handlers, the first and second windows get them, and a third is closed
                        // with OK.
                        if (seen.Count <= handlers.Length)
                            handlers[seen.Count - 1](form);
                        else
                            form.DialogResult = DialogResult.OK;
                    }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        private static string MessageText(Form form)
        {
            FieldInfo f = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // A form without this field gives an empty text, so its entry reads as the caption
            // followed by a colon.
            return f == null ? "" : (string)f.GetValue(form);
        }

        /// <summary>Fills and submits the spatial reference dialog.</summary>
        internal static Action<Form> Choose(string name)
        {
            return form =>
            {
                form.Controls["textBox_name"].Text = name;
                form.DialogResult = DialogResult.OK;
            };
        }

        internal static MainForm Open(IPropertySet props)
        {
            MainForm form = new MainForm();
            form.Show();
            if (props != null)
                ((ConnectionProperties)Get<Panel>(form, "panel_container").Controls[0]).SetProperties(props);
            return form;
        }

        internal static Control Page(MainForm form)
        {
            return Get<Control>(form, "m_currentControl");
        }

        internal static Button Button(MainForm form, string name)
        {
            return Get<Button>(form, name);
        }

        /// <summary>Lets the once-a-second validation run now, then clicks Next (or Finish) as a user does.</summary>
        internal static List<string> Next(MainForm form, params Action<Form>[] handlers)
        {
            // Calling the tick handler directly, with a null sender, brings the validation up to
            // date without waiting for the timer.
            Call(form, "m_validationTimer_Tick", null, EventArgs.Empty);
            return Answering(() => Button(form, "button_next").PerformClick(), handlers);
        }

        /// <summary>The folder where connection files go, as the host's installer recorded it.</summary>
        internal static string ConnectionsFolder
        {
            get
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.RegJTXKey))
                    return Environment.ExpandEnvironmentVariables((string)key.GetValue(Properties.Resources.RegConnPath));
            }
        }

        /// <summary>Goes from the connection page to the last page of a new repository, entering the keyword
        /// (if given) and choosing the spatial reference on the way; the other choices are left as they start.</summary>
        internal static MainForm ToLastNewPage(string db, string spatialReference = "WGS 1984", string keyword = null)
        {
            MainForm form = Open(Props(db));
            // Clicks Next four times in all; the keyword box and the spatial reference button are
            // looked up on whichever page is current after the first and second clicks.
            Next(form);
            if (keyword != null)
                Get<TextBox>(Page(form), "textBox_keyword").Text = keyword;
            Next(form);
            Answering(() => Get<Button>(Page(form), "button_browseSR").PerformClick(), Choose(spatialReference));
            Next(form);
            Next(form);
            return form;
        }

        internal static Control Completion(MainForm form)
        {
            Panel panel = Get<Panel>(form, "panel_container");
            // Any other number of controls in the panel gives null.
            return panel.Controls.Count == 1 ? panel.Controls[0] : null;
        }

        internal static string LogFile
        {
            // One fixed file under the TEMP folder that every case writes to.
            get { return Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "WMXDatabaseUpgradeLog.txt"); }
        }
    }
}
