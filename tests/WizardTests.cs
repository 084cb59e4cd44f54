using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace JTXPostInstallation.Tests
{
    public class WizardTests
    {
        [Fact]
        public void FinishOnANewRepositoryCreatesEverything()
        {
            string db = Wizard.NewDatabase();
            MainForm form = Wizard.Open(Wizard.Props(db));
            var seen = Wizard.Next(form);
            Assert.Empty(seen);
            Assert.IsType<ConfigurationKeywordControl>(Wizard.Page(form));
            Wizard.Next(form);
            Assert.IsType<AOIControl>(Wizard.Page(form));
            seen = Wizard.Answering(() => Wizard.Get<Button>(Wizard.Page(form), "button_browseSR").PerformClick(), Wizard.Choose("WGS 1984"));
            Console.WriteLine(string.Join("\n", seen));
            Wizard.Next(form);
            Assert.IsType<DataImportControl>(Wizard.Page(form));
            Wizard.Next(form);
            Assert.IsType<AddConnectionControl>(Wizard.Page(form));
            seen = Wizard.Next(form);
            Console.WriteLine(string.Join("\n", seen));
            Console.WriteLine(File.ReadAllText(Wizard.LogFile));
            Assert.IsType<PostInstallComplete>(Wizard.Get<Panel>(form, "panel_container").Controls[0]);
        }
    }
}
