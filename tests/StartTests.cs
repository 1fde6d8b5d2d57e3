/*
 * Tests the start-up path and the main window's customer-dependent menu entries through Ui, which
 * runs each body on its own STA thread and answers modal dialogs in the order they were queued.
 * The log-in test queues three answers, then invokes Program.Main by reflection while a timer
 * watches for the main window.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace VeldeRex.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogInRefusesAWrongPasswordThenOpensTheMainWindowForTheEmployee()
        {
            string name = Data.Unique("user");
            int id = Data.Insert(Data.Crm, "App_Users", "ScreenName", name, "Password", "right");
            // Stays -1 if no frmMain appears, so the final Assert.Equal fails.
            int shownFor = -1;
            Ui.Run(() =>
            {
                Ui.Answer(form => { ((LogIn)form).txtScreenName.Text = name; ((LogIn)form).txtPassword.Text = "wrong"; form.DialogResult = DialogResult.OK; });
                Ui.Answer(DialogResult.OK);
                Ui.Answer(form => { ((LogIn)form).txtScreenName.Text = name; ((LogIn)form).txtPassword.Text = "right"; form.DialogResult = DialogResult.OK; });
                // Started before the invoke, which runs synchronously on this thread; each tick
                // looks for frmMain, records its employee ID and closes it.
                Timer closer = new Timer { Interval = 100 };
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form is frmMain)
                        {
                            shownFor = ((frmMain)form).getCurrentEmployee().getEmployeeID();
                            // Stopped before Close so a later tick cannot read the closing window
                            // again.
                            closer.Stop();
                            form.Close();
                            return;
                        }
                    }
                };
                closer.Start();
                typeof(frmMain).Assembly.GetType("VeldeRex.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            });
            Assert.Contains("The screen name or password is wrong.", Ui.Messages);
            Assert.Equal(id, shownFor);
        }

        [Fact]
        public void TheEntriesThatNeedACurrentCustomerSaySoWhenThereIsNone()
        {
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                foreach (string item in new[] { "menuItem4", "menuItem5", "menuItem6", "menuItem7" })
                {
                    // One OK per entry answers the "Select a customer first" box, so four are
                    // counted below.
                    Ui.Answer(DialogResult.OK);
                    Ui.Menu(main, item);
                }
                Assert.Empty(main.MdiChildren);
            });
            Assert.Equal(4, Ui.Messages.Count(m => m.StartsWith("Select a customer first")));
        }
    }
}
