using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorraTecDLL.Business;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VeldeRex.Tests
{
    /// <summary>
    /// Drives the program's screens: runs a test on its own UI thread, answers the dialogs the
    /// screens open (in the order they open), and reaches the screens' private parts.
    /// </summary>
    public static class Ui
    {
        private static readonly Queue<Action<Form>> Answers = new Queue<Action<Form>>();
        private static readonly HashSet<Form> Answered = new HashSet<Form>();
        public static readonly List<string> Messages = new List<string>();
        private static Exception _answerFailure;

        /// <summary>
        /// Runs the body on a new STA thread with the program's working directory, so the
        /// program's relative paths (alg/, Imports.ini) resolve as at its start.
        /// </summary>
        public static void Run(Action body)
        {
            GC.KeepAlive(Data.Main);
            Messages.Clear();
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(frmMain).Assembly.Location);
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += delegate { AnswerDialogs(); };
                timer.Start();
                try
                {
                    body();
                    if (_answerFailure != null) throw _answerFailure;
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    timer.Stop();
                    foreach (Form form in new List<Form>(OpenForms())) form.Dispose();
                    Answers.Clear();
                    Answered.Clear();
                    _answerFailure = null;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("The screens did not finish.");
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>
        /// Queues the answer to the next dialog (a modal form or a message box) that opens.
        /// </summary>
        public static void Answer(Action<Form> answer)
        {
            Answers.Enqueue(answer);
        }

        /// <summary>
        /// Answers the next dialog with the button that gives this result; a message box's text is
        /// kept in Messages.
        /// </summary>
        public static void Answer(DialogResult result)
        {
            Answer(form => form.DialogResult = result);
        }

        private static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms) forms.Add(form);
            return forms;
        }

        private static void AnswerDialogs()
        {
            foreach (Form form in OpenForms())
            {
                if (!form.Modal || !form.Visible || Answered.Contains(form)) continue;
                Answered.Add(form);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null) Messages.Add((string)text.GetValue(form));
                if (form is ThreadExceptionDialog) throw new Exception("Unhandled exception: " + DescribeControls(form));
                Action<Form> answer = Answers.Count > 0 ? Answers.Dequeue() : (f => f.DialogResult = DialogResult.Cancel);
                // The answer runs from the dialog's message loop, not inside this tick, so that the
                // timer goes on answering the dialogs that the answer itself opens.
                form.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        answer(form);
                    }
                    catch (Exception e)
                    {
                        if (_answerFailure == null) _answerFailure = e;
                        form.DialogResult = DialogResult.Cancel;
                    }
                }));
            }
        }

        private static string DescribeControls(Control control)
        {
            string text = control.Text;
            foreach (Control child in control.Controls) text += " | " + DescribeControls(child);
            return text;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)FindField(owner.GetType(), field).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] arguments)
        {
            Type type = owner.GetType();
            while (type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static) == null) type = type.BaseType;
            MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (arguments.Length == 0 && info.GetParameters().Length == 2) arguments = new object[] { owner, EventArgs.Empty };
            try
            {
                info.Invoke(owner, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Clicks a menu entry of the main window, a named one or, with entry, its entry-th child.
        /// </summary>
        public static void Menu(frmMain main, string item, int entry = -1)
        {
            MenuItem menuItem = Get<MenuItem>(main, item);
            (entry < 0 ? menuItem : menuItem.MenuItems[entry]).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks the entry of a main window menu that stands for this ID.
        /// </summary>
        public static void MenuEntry(frmMain main, string item, object tag)
        {
            foreach (MenuItem entry in Get<MenuItem>(main, item).MenuItems)
            {
                if (entry.Tag.Equals(tag) || entry.Text.Equals(tag))
                {
                    entry.PerformClick();
                    Application.DoEvents();
                    return;
                }
            }
            throw new Exception("No entry for " + tag + " in " + item + ".");
        }

        /// <summary>
        /// Clicks a grid's cell with the mouse, as a user does.
        /// </summary>
        public static void Click(DataGridView grid, string column, int row)
        {
            Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns[column].Index, row, false);
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            Call(grid, "OnMouseDown", click);
            Call(grid, "OnMouseClick", click);
            Call(grid, "OnMouseUp", click);
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks a grid's cell and enters a value through its editing control, a combo box's
        /// entry by its text, then leaves the cell as Tab does.
        /// </summary>
        public static void Enter(DataGridView grid, string column, int row, string text)
        {
            Click(grid, column, row);
            grid.BeginEdit(true);
            ComboBox combo = grid.EditingControl as ComboBox;
            if (combo != null) combo.SelectedIndex = combo.FindStringExact(text);
            else grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (field != null) return field;
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// The newest MDI child of this type that the main window opened.
        /// </summary>
        public static T Child<T>(frmMain main) where T : Form
        {
            Application.DoEvents();
            for (int i = main.MdiChildren.Length - 1; i >= 0; i--)
            {
                if (main.MdiChildren[i] is T) return (T)main.MdiChildren[i];
            }
            throw new Exception("No " + typeof(T).Name + " is open.");
        }

        /// <summary>
        /// The main window as Program opens it, shown, for an employee the test stores.
        /// </summary>
        public static frmMain MainWindow(out Employee employee)
        {
            string name = Data.Unique("emp");
            int id = Data.Insert(Data.Crm, "App_Users", "ScreenName", name, "Password", "pw");
            Data.Insert(Data.Main, "usrStaffEmployees", "ID", id, "ScreenName", name);
            employee = new Employee(id);
            frmMain main = new frmMain(employee);
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static frmMain MainWindow()
        {
            Employee employee;
            return MainWindow(out employee);
        }
    }
}
