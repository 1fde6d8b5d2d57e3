using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DorraTecDLL.Business;
using DorraTecDLL.Data;

namespace VeldeRex
{
	static class Program
	{
		/// <summary>
		/// Asks for a log-in until a stored employee's name and password are given, then runs the
		/// main window for that employee; Cancel ends the program.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Employee employee = null;
			while (employee == null)
			{
				LogIn login = new LogIn();
				login.setHideRememberFields(true);
				if (login.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				employee = new EmployeeDM().LoadEmployee(login.txtScreenName.Text, login.txtPassword.Text, new SqlConnection(Globals.CRM_connectionString));
				if (employee == null)
				{
					MessageBox.Show("The screen name or password is wrong.", "Log In");
				}
			}
			Application.Run(new frmMain(employee));
		}
	}
}
