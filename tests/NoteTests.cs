/*
 * Drives the note and security-group screens from the main window and checks what they store in
 * the Crm database. The first test adds a Task note through menuItem6 and reviews it through
 * menuItem7; the review shows the old text as history and appends the new comment. The second
 * checks that a reviewed note names a prospect or a customer depending on its ExID. The third
 * creates a group and moves one user into it without touching another member of the old group.
 * Dialogs are filled in by handlers passed to Ui.Answer before the call that opens them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Data;
using Xunit;

namespace VeldeRex.Tests
{
    public class NoteTests
    {
        /// <summary>
        /// FindStringExact returns -1 when no item matches, and setting SelectedIndex to -1 clears
        /// the selection.
        /// </summary>
        private static void Pick(ComboBox combo, string text)
        {
            combo.SelectedIndex = combo.FindStringExact(text);
        }

        [Fact]
        public void NewNoteStoresATaskAndNotesReopensItWithItsHistoryAndStoresTheComment()
        {
            Catalog catalog = new Catalog();
            // A unique name, so picking it in cmbAvailableFor finds only this group.
            string group = Data.Unique("Group");
            int groupID = Data.Insert(Data.Crm, "App_Security_Groups", "Name", group);
            // The Task type's ID is read from the table, so the stored NoteTypeID can be checked
            // without assuming its value.
            int taskType = Convert.ToInt32(Data.Scalar(Data.Crm, "SELECT ID FROM usrNoteTypes WHERE Name = 'Task'"));
            DataRow note = null;
            string history = null;
            Ui.Run(() =>
            {
                Employee employee;
                frmMain main = Ui.MainWindow(out employee);
                string screenName = (string)Data.Scalar(Data.Crm, "SELECT ScreenName FROM App_Users WHERE ID = @id", "@id", employee.getEmployeeID());
                main.setCurrentCustomer(new CustomerDM().LoadCustomer(new Customer(catalog.CustID), main.sqlConnMain));
                // Fills in the note form that menuItem6 opens and closes it with OK; the execution
                // date picker must be visible once Task is picked.
                Ui.Answer(form =>
                {
                    Pick(Ui.Get<ComboBox>(form, "cmbNoteType"), "Task");
                    Assert.True(Ui.Get<DateTimePicker>(form, "dtpExecutionDate").Visible);
                    Ui.Get<TextBox>(form, "txtSubject").Text = "Install the update";
                    Ui.Get<TextBox>(form, "txtNote").Text = "Customer asked for help";
                    Ui.Get<ComboBox>(form, "cmbPriority").SelectedIndex = 2;
                    Ui.Get<ComboBox>(form, "cmbStatus").SelectedIndex = 2;
                    Ui.Get<DateTimePicker>(form, "dtpExecutionDate").Value = new DateTime(2027, 2, 3);
                    // The combo lists screen names, while the stored AssignTo is the employee ID,
                    // as the assertions below check.
                    Pick(Ui.Get<ComboBox>(form, "cmbAssignTo"), screenName);
                    Pick(Ui.Get<ComboBox>(form, "cmbAvailableFor"), group);
                    form.DialogResult = DialogResult.OK;
                });
                Ui.Menu(main, "menuItem6");
                // The note is stored under the customer's InCustID as text, not under CustID.
                note = Data.Rows(Data.Crm, "SELECT * FROM usrCustomerNotes WHERE ExID = @e", "@e", catalog.InCustID.ToString()).Rows[0];
                Assert.Equal(taskType, note["NoteTypeID"]);
                Assert.Equal("Install the update", note["NoteSubject"]);
                Assert.Equal("Customer asked for help", note["Note"]);
                Assert.Equal(2, note["NotePriority"]);
                Assert.Equal(2, note["NoteStatus"]);
                Assert.Equal(new DateTime(2027, 2, 3), ((DateTime)note["ExecutionDateTime"]).Date);
                Assert.Equal(employee.getEmployeeID(), note["AssignTo"]);
                Assert.Equal(groupID, note["AvailableFor"]);

                // The review form shows the stored note text as history; the new comment, status
                // and priority are entered over it.
                Ui.Answer(form =>
                {
                    history = Ui.Get<TextBox>(form, "txtHistory").Text;
                    Ui.Get<TextBox>(form, "txtNote").Text = "Called back";
                    Ui.Get<ComboBox>(form, "cmbStatus").SelectedIndex = 1;
                    Ui.Get<ComboBox>(form, "cmbPriority").SelectedIndex = 3;
                    form.DialogResult = DialogResult.OK;
                });
                // menuItem7 is given the note's ID so it opens that note for review.
                Ui.MenuEntry(main, "menuItem7", note["ID"]);
            });
            Assert.Equal("Customer asked for help", history);
            DataRow reviewed = Data.Rows(Data.Crm, "SELECT * FROM usrCustomerNotes WHERE ID = @id", "@id", note["ID"]).Rows[0];
            // The stored Note keeps the old text, then a new line, then an entry ending in ":
            // Called back"; the subject is left as it was.
            Assert.StartsWith("Customer asked for help" + Environment.NewLine, (string)reviewed["Note"]);
            Assert.EndsWith(": Called back", (string)reviewed["Note"]);
            Assert.Equal(1, reviewed["NoteStatus"]);
            Assert.Equal(3, reviewed["NotePriority"]);
            Assert.Equal("Install the update", reviewed["NoteSubject"]);
        }

        [Fact]
        public void AReviewedNoteShowsItsProspectsOrCustomersName()
        {
            Catalog catalog = new Catalog();
            // A prospect's note carries ExID "P" plus the prospect's ID, while a customer's note
            // carries the InCustID.
            int prospect = Data.Insert(Data.Crm, "Prospect", "Name", "Prospect " + catalog.Code);
            int noteID = Data.Insert(Data.Crm, "usrCustomerNotes", "ExID", "P" + prospect, "NoteSubject", "Demo", "Note", "Wants a demo", "NoteStatus", 0, "NotePriority", 0);
            int customerNoteID = Data.Insert(Data.Crm, "usrCustomerNotes", "ExID", catalog.InCustID.ToString(), "NoteSubject", "Call", "Note", "Called", "NoteStatus", 0, "NotePriority", 0);
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                NoteFrm review = new NoteFrm(true, new CustomerDM().LoadCustomer(new Customer(catalog.CustID), main.sqlConnMain));
                // Shows the customer field so its text can be read for both notes.
                review.ShowButtons(VisibleFields.CUSTOMER, true);
                review.SetNoteID(noteID);
                Assert.Equal("Prospect " + catalog.Code, Ui.Get<TextBox>(review, "txtCustomer").Text);
                Assert.Equal("Wants a demo", Ui.Get<TextBox>(review, "txtHistory").Text);
                // The same form is reused, so txtCustomer must be refilled from the second note
                // rather than kept from the first.
                review.SetNoteID(customerNoteID);
                Assert.Equal("Customer " + catalog.Code, Ui.Get<TextBox>(review, "txtCustomer").Text);
            });
        }

        [Fact]
        public void GroupSecurityRightsCreatesAGroupAndMovesThePickedUserIntoThePickedGroupAlone()
        {
            string existing = Data.Unique("Group");
            int existingID = Data.Insert(Data.Crm, "App_Security_Groups", "Name", existing);
            string screenName = Data.Unique("user");
            // Both users start in the existing group, so the apply step can be shown to move only
            // the picked one.
            int user = Data.Insert(Data.Crm, "App_Users", "ScreenName", screenName, "Password", "pw");
            int other = Data.Insert(Data.Crm, "App_Users", "ScreenName", Data.Unique("other"), "Password", "pw");
            Data.Insert(Data.Crm, "App_Users_Security_Groups", "ID_User", user, "ID_Security_Group", existingID);
            Data.Insert(Data.Crm, "App_Users_Security_Groups", "ID_User", other, "ID_Security_Group", existingID);
            string created = Data.Unique("New");
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                Ui.Menu(main, "menuItem13");
                SecurityGroups groups = Ui.Child<SecurityGroups>(main);
                ComboBox combo = Ui.Get<ComboBox>(groups, "cmbGroup");
                // The combo lists groups, not users.
                Assert.False(combo.Items.Contains(screenName));
                Ui.Get<TextBox>(groups, "textBox1").Text = created;
                Ui.Call(groups, "btnNew_Click");
                Pick(Ui.Get<ComboBox>(groups, "cmbUser"), screenName);
                // Picking a user selects that user's current group in the combo.
                Assert.Equal(existing, combo.Text);
                Pick(combo, created);
                // After Apply, the user's group must read as the new one while the other user
                // stays in the old group.
                Ui.Call(groups, "btnApply_Click");
            });
            object createdID = Data.Scalar(Data.Crm, "SELECT ID FROM App_Security_Groups WHERE Name = @n", "@n", created);
            Assert.Equal(createdID, Data.Scalar(Data.Crm, "SELECT ID_Security_Group FROM App_Users_Security_Groups WHERE ID_User = @u", "@u", user));
            Assert.Equal(existingID, Data.Scalar(Data.Crm, "SELECT ID_Security_Group FROM App_Users_Security_Groups WHERE ID_User = @u", "@u", other));
        }
    }
}
