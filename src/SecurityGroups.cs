/*
 * Assigns an application user to a security group and creates new groups, working directly against
 * the CRM database. Each method that queries opens its own connection from
 * Globals.CRM_connectionString and closes it before returning. The hidden text boxes txtUserID and
 * txtGroupID carry IDs between handlers. Picking a user fills both boxes and shows that user's
 * group, and picking a group re-resolves its ID and enables Apply. SaveUser then writes the
 * resulting pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace VeldeRex
{
	public class SecurityGroups : Form
	{
		private IContainer components = null;

		private Label label1;

		private ComboBox cmbGroup;

		private Label label2;

		private ComboBox cmbUser;

		private Button btnApply;

		/// <summary>
		/// Hidden; holds the group ID last resolved by any handler and is passed to SQL as text.
		/// </summary>
		private TextBox txtGroupID;

		/// <summary>
		/// Hidden; only the cmbUser handler sets it, and SaveUser's UPDATE targets this ID, so it
		/// stays empty until a user is chosen.
		/// </summary>
		private TextBox txtUserID;

		private Button btnNew;

		private Label label3;

		private TextBox textBox1;

		private DataGridView dataGridView1;

		private DataGridViewComboBoxColumn ModName;

		private DataGridViewTextBoxColumn ModType;

		private DataGridViewCheckBoxColumn ModView;

		private DataGridViewCheckBoxColumn ModAdd;

		private DataGridViewCheckBoxColumn ModRemove;

		private DataGridViewCheckBoxColumn ModUpdate;

		public SecurityGroups()
		{
			this.InitializeComponent();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			this.SaveUser();
		}

		/// <summary>
		/// If several groups share the name, the last row read wins; if none matches, txtGroupID
		/// keeps its previous value. Apply is enabled for any non-empty combo text.
		/// </summary>
		private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			SqlConnection sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			sqlConnection.Open();
			SqlCommand sqlCommand = new SqlCommand("", sqlConnection);
			sqlCommand.CommandText = "SELECT ID from App_Security_Groups WHERE Name = @Name";
			sqlCommand.Parameters.AddWithValue("@Name", this.cmbGroup.Text);
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			while (sqlDataReader.Read())
			{
				this.txtGroupID.Text = sqlDataReader.GetValue(0).ToString();
			}
			sqlDataReader.Close();
			sqlConnection.Close();
			if (this.cmbGroup.Text != "")
			{
				this.btnApply.Enabled = true;
				return;
			}
			this.btnApply.Enabled = false;
		}

		/// <summary>
		/// Resolves in three steps, each feeding the next through a text box: screen name to user
		/// ID, user ID to group ID, then group ID to the group name shown in cmbGroup.
		/// </summary>
		private void cmbUser_SelectedIndexChanged(object sender, EventArgs e)
		{
			SqlConnection sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			sqlConnection.Open();
			SqlCommand sqlCommand = new SqlCommand("", sqlConnection);
			sqlCommand.CommandText = "SELECT ID from App_Users WHERE ScreenName = @ScreenName";
			sqlCommand.Parameters.AddWithValue("@ScreenName", this.cmbUser.Text);
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			while (sqlDataReader.Read())
			{
				this.txtUserID.Text = sqlDataReader.GetValue(0).ToString();
			}
			sqlDataReader.Close();
			// Clearing leaves only the next query's parameter on the reused command.
			sqlCommand.Parameters.Clear();
			sqlCommand.CommandText = "SELECT ID_Security_Group from App_Users_Security_Groups WHERE ID_User = @UserID";
			sqlCommand.Parameters.AddWithValue("@UserID", this.txtUserID.Text);
			sqlDataReader = sqlCommand.ExecuteReader();
			while (sqlDataReader.Read())
			{
				// If the user has no membership row, this loop never runs, and txtGroupID keeps
				// its earlier value for the name lookup below.
				this.txtGroupID.Text = sqlDataReader.GetValue(0).ToString();
			}
			sqlDataReader.Close();
			sqlCommand.Parameters.Clear();
			sqlCommand.CommandText = "SELECT Name from App_Security_Groups WHERE ID = @GroupID";
			sqlCommand.Parameters.AddWithValue("@GroupID", this.txtGroupID.Text);
			sqlDataReader = sqlCommand.ExecuteReader();
			while (sqlDataReader.Read())
			{
				this.cmbGroup.Text = sqlDataReader.GetValue(0).ToString();
			}
			sqlDataReader.Close();
			sqlConnection.Close();
			if (this.cmbGroup.Text != "")
			{
				this.btnApply.Enabled = true;
				return;
			}
			this.btnApply.Enabled = false;
		}

		/// <summary>
		/// Resolves the group ID from the combo text, then writes it to App_Users_Security_Groups
		/// for the user in txtUserID, and afterwards disables Apply until the next selection.
		/// </summary>
		private void SaveUser()
		{
			SqlConnection sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			sqlConnection.Open();
			SqlCommand sqlCommand = new SqlCommand("", sqlConnection);
			sqlCommand.CommandText = "SELECT ID from App_Security_Groups WHERE Name = @Name";
			sqlCommand.Parameters.AddWithValue("@Name", this.cmbGroup.Text);
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			while (sqlDataReader.Read())
			{
				this.txtGroupID.Text = sqlDataReader.GetValue(0).ToString();
			}
			sqlDataReader.Close();
			sqlCommand.Parameters.Clear();
			// Changes only an existing membership row; for a user without one, no row is affected
			// and none is added.
			sqlCommand.CommandText = "UPDATE App_Users_Security_Groups SET ID_Security_Group = @GroupID WHERE ID_User = @UserID";
			sqlCommand.Parameters.AddWithValue("@GroupID", this.txtGroupID.Text);
			sqlCommand.Parameters.AddWithValue("@UserID", this.txtUserID.Text);
			sqlCommand.ExecuteNonQuery();
			sqlConnection.Close();
			this.btnApply.Enabled = false;
		}

		/// <summary>
		/// Lists the users' screen names in cmbUser; LoadGroups lists the groups in cmbGroup.
		/// </summary>
		private void LoadUsers()
		{
			this.cmbUser.Items.Clear();
			SqlConnection sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			sqlConnection.Open();
			SqlCommand sqlCommand = new SqlCommand("", sqlConnection);
			sqlCommand.CommandText = "SELECT ScreenName from App_Users";
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			while (sqlDataReader.Read())
			{
				this.cmbUser.Items.Add(sqlDataReader.GetValue(0).ToString());
			}
			sqlDataReader.Close();
			sqlConnection.Close();
		}

		private void LoadGroups()
		{
			// The list is cleared first, so a reload such as the one after btnNew_Click shows each
			// name once instead of appending.
			this.cmbGroup.Items.Clear();
			SqlConnection sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			sqlConnection.Open();
			SqlCommand sqlCommand = new SqlCommand("", sqlConnection);
			sqlCommand.CommandText = "SELECT Name from App_Security_Groups";
			SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
			while (sqlDataReader.Read())
			{
				this.cmbGroup.Items.Add(sqlDataReader.GetValue(0).ToString());
			}
			sqlDataReader.Close();
			sqlConnection.Close();
		}

		/// <summary>
		/// Fills the user combo and the group combo.
		/// </summary>
		private void SecurityGroups_Load(object sender, EventArgs e)
		{
			this.LoadUsers();
			this.LoadGroups();
		}

		/// <summary>
		/// Adds a group with the name in the Name box and lists it.
		/// </summary>
		private void btnNew_Click(object sender, EventArgs e)
		{
			SqlConnection sqlConnection = new SqlConnection(Globals.CRM_connectionString);
			sqlConnection.Open();
			// The new group's name is the Name box content exactly as typed.
			SqlCommand sqlCommand = new SqlCommand("INSERT INTO App_Security_Groups (Name) VALUES (@Name)", sqlConnection);
			sqlCommand.Parameters.AddWithValue("@Name", this.textBox1.Text);
			sqlCommand.ExecuteNonQuery();
			sqlConnection.Close();
			// Reloads the group list so the new name can be picked in cmbGroup.
			this.LoadGroups();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wires the Load, SelectedIndexChanged and Click handlers. btnApply starts enabled, and
		/// only the combo handlers and SaveUser change that.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.cmbGroup = new ComboBox();
			this.label2 = new Label();
			this.cmbUser = new ComboBox();
			this.btnApply = new Button();
			this.txtGroupID = new TextBox();
			this.txtUserID = new TextBox();
			this.btnNew = new Button();
			this.label3 = new Label();
			this.textBox1 = new TextBox();
			this.dataGridView1 = new DataGridView();
			this.ModName = new DataGridViewComboBoxColumn();
			this.ModType = new DataGridViewTextBoxColumn();
			this.ModView = new DataGridViewCheckBoxColumn();
			this.ModAdd = new DataGridViewCheckBoxColumn();
			this.ModRemove = new DataGridViewCheckBoxColumn();
			this.ModUpdate = new DataGridViewCheckBoxColumn();
			((ISupportInitialize)this.dataGridView1).BeginInit();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(25, 59);
			this.label1.Name = "label1";
			this.label1.Size = new Size(85, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Group to Modify:";
			this.cmbGroup.FormattingEnabled = true;
			this.cmbGroup.Location = new Point(115, 56);
			this.cmbGroup.Name = "cmbGroup";
			this.cmbGroup.Size = new Size(206, 21);
			this.cmbGroup.TabIndex = 1;
			this.cmbGroup.SelectedIndexChanged += new EventHandler(this.cmbGroup_SelectedIndexChanged);
			this.label2.AutoSize = true;
			this.label2.Location = new Point(340, 59);
			this.label2.Name = "label2";
			this.label2.Size = new Size(80, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "User to Modify:";
			this.cmbUser.FormattingEnabled = true;
			this.cmbUser.Location = new Point(426, 56);
			this.cmbUser.Name = "cmbUser";
			this.cmbUser.Size = new Size(206, 21);
			this.cmbUser.TabIndex = 3;
			this.cmbUser.SelectedIndexChanged += new EventHandler(this.cmbUser_SelectedIndexChanged);
			this.btnApply.Location = new Point(147, 12);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new Size(97, 23);
			this.btnApply.TabIndex = 4;
			this.btnApply.Text = "Update Security";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new EventHandler(this.btnApply_Click);
			this.txtGroupID.Location = new Point(426, 59);
			this.txtGroupID.Name = "txtGroupID";
			this.txtGroupID.Size = new Size(19, 20);
			this.txtGroupID.TabIndex = 6;
			this.txtGroupID.Visible = false;
			this.txtUserID.Location = new Point(52, 316);
			this.txtUserID.Name = "txtUserID";
			this.txtUserID.Size = new Size(19, 20);
			this.txtUserID.TabIndex = 7;
			this.txtUserID.Visible = false;
			this.btnNew.Location = new Point(12, 12);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new Size(125, 23);
			this.btnNew.TabIndex = 8;
			this.btnNew.Text = "Create New Group";
			this.btnNew.UseVisualStyleBackColor = true;
			this.btnNew.Click += new EventHandler(this.btnNew_Click);
			this.label3.AutoSize = true;
			this.label3.Location = new Point(64, 94);
			this.label3.Name = "label3";
			this.label3.Size = new Size(38, 13);
			this.label3.TabIndex = 9;
			this.label3.Text = "Name:";
			this.textBox1.Location = new Point(116, 91);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new Size(206, 20);
			this.textBox1.TabIndex = 10;
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new DataGridViewColumn[]
			{
				this.ModName,
				this.ModType,
				this.ModView,
				this.ModAdd,
				this.ModRemove,
				this.ModUpdate
			});
			this.dataGridView1.Location = new Point(12, 131);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Size = new Size(642, 150);
			this.dataGridView1.TabIndex = 11;
			this.ModName.HeaderText = "Module";
			this.ModName.Name = "ModName";
			this.ModName.Resizable = DataGridViewTriState.True;
			this.ModName.SortMode = DataGridViewColumnSortMode.Automatic;
			this.ModType.HeaderText = "Type";
			this.ModType.Name = "ModType";
			this.ModView.HeaderText = "View";
			this.ModView.Name = "ModView";
			this.ModView.Resizable = DataGridViewTriState.True;
			this.ModView.SortMode = DataGridViewColumnSortMode.Automatic;
			this.ModAdd.HeaderText = "Add";
			this.ModAdd.Name = "ModAdd";
			this.ModAdd.Resizable = DataGridViewTriState.True;
			this.ModAdd.SortMode = DataGridViewColumnSortMode.Automatic;
			this.ModRemove.HeaderText = "Remove";
			this.ModRemove.Name = "ModRemove";
			this.ModRemove.Resizable = DataGridViewTriState.True;
			this.ModRemove.SortMode = DataGridViewColumnSortMode.Automatic;
			this.ModUpdate.HeaderText = "Update";
			this.ModUpdate.Name = "ModUpdate";
			this.ModUpdate.Resizable = DataGridViewTriState.True;
			this.ModUpdate.SortMode = DataGridViewColumnSortMode.Automatic;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(666, 307);
			base.Controls.Add(this.dataGridView1);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.btnNew);
			base.Controls.Add(this.txtUserID);
			base.Controls.Add(this.txtGroupID);
			base.Controls.Add(this.btnApply);
			base.Controls.Add(this.cmbUser);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.cmbGroup);
			base.Controls.Add(this.label1);
			base.Name = "SecurityGroups";
			this.Text = "Group Security Rights";
			base.Load += new EventHandler(this.SecurityGroups_Load);
			((ISupportInitialize)this.dataGridView1).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
