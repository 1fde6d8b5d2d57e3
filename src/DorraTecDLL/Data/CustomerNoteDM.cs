/*
 * Reads and stores notes in usrCustomerNotes. Both public loaders append a WHERE clause to the
 * shared column list and pass the command to LoadNotes. LoadNotes opens the connection if needed
 * and maps each row to a CustomerNote by column position. SaveCustomerNote inserts or updates one
 * note. NULL columns become fixed defaults on load, and an execution date of MinValue becomes NULL
 * on save.
 */
using System;
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Data
{
    public class CustomerNoteDM : DataManager
    {
        /// <summary>
        /// Ends in a space so that a WHERE clause can be appended directly; the column order here
        /// fixes the indexes LoadNotes reads.
        /// </summary>
        private const string SelectNotes = "SELECT ID, ExID, NoteDateTime, NoteTypeID, NoteSubject, Note, AssignTo, AvailableFor, NoteStatus, NotePriority, ExecutionDateTime FROM usrCustomerNotes ";

        /// <summary>
        /// Gives an empty list when no note has that ID.
        /// </summary>
        public CustomerNotes LoadCustomerNoteByNoteID(int noteID, SqlConnection conn)
        {
            // The command is created on a connection that may still be closed; LoadNotes opens it
            // before executing.
            return LoadNotes(CreateCommand(conn, SelectNotes + "WHERE ID = @ID", "@ID", noteID), conn);
        }

        /// <summary>
        /// The notes of one customer (its InCustID as text) or prospect ("P" and its
        /// InProspectID), oldest first.
        /// </summary>
        public CustomerNotes LoadCustomerNotesByExID(string exID, SqlConnection conn)
        {
            // ExID is sent as a string, so customer numbers and prospect keys share the column.
            // Ordering by ID after NoteDateTime gives notes with equal times a fixed order.
            return LoadNotes(CreateCommand(conn, SelectNotes + "WHERE ExID = @ExID ORDER BY NoteDateTime, ID", "@ExID", exID), conn);
        }

        /// <summary>
        /// Takes a ready-made command so that both loaders share one row mapping; it gives an empty
        /// list when nothing matches.
        /// </summary>
        private CustomerNotes LoadNotes(SqlCommand command, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                CustomerNotes notes = new CustomerNotes();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CustomerNote note = new CustomerNote();
                        note.setNoteID(reader.GetInt32(0));
                        note.setExID(GetText(reader, 1));
                        // With a NULL date the setter is never called, so the note keeps the date
                        // it already had.
                        if (!reader.IsDBNull(2)) note.setNoteDateTime(reader.GetDateTime(2));
                        // A missing type, assignee or audience reads as -1, while a missing status
                        // or priority reads as 0.
                        note.setNoteType(GetInt(reader, 3, -1));
                        note.setNoteSubject(GetText(reader, 4));
                        note.setNote(GetText(reader, 5));
                        note.setAssignTo(GetInt(reader, 6, -1));
                        note.setAvailableFor(GetInt(reader, 7, -1));
                        note.setNoteStatus(GetInt(reader, 8, 0));
                        note.setNotePriority(GetInt(reader, 9, 0));
                        if (!reader.IsDBNull(10)) note.setExecutionDateTime(reader.GetDateTime(10));
                        notes.add(note);
                    }
                }
                return notes;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Inserts a new note (ID -1) and takes its ID, or updates a stored one. An execution
        /// date of DateTime.MinValue is stored as NULL.
        /// </summary>
        public void SaveCustomerNote(CustomerNote note, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // A note holding DateTime.MinValue passes null here, which CreateCommand sends as
                // DBNull; any other date is boxed and stored as it is.
                object executionDateTime = note.getExecutionDateTime() == DateTime.MinValue ? null : (object)note.getExecutionDateTime();
                // NoteDateTime gets no such conversion and is sent as whatever the note holds.
                SqlCommand command = CreateCommand(conn, "",
                    "@ExID", note.getExID(), "@NoteDateTime", note.getNoteDateTime(), "@NoteTypeID", note.getNoteType(),
                    "@NoteSubject", note.getNoteSubject(), "@Note", note.getNote(), "@AssignTo", note.getAssignTo(),
                    "@AvailableFor", note.getAvailableFor(), "@NoteStatus", note.getNoteStatus(),
                    "@NotePriority", note.getNotePriority(), "@ExecutionDateTime", executionDateTime, "@ID", note.getNoteID());
                if (note.getNoteID() == -1)
                {
                    command.CommandText = "INSERT INTO usrCustomerNotes (ExID, NoteDateTime, NoteTypeID, NoteSubject, Note, AssignTo, AvailableFor, NoteStatus, NotePriority, ExecutionDateTime) "
                        + "VALUES (@ExID, @NoteDateTime, @NoteTypeID, @NoteSubject, @Note, @AssignTo, @AvailableFor, @NoteStatus, @NotePriority, @ExecutionDateTime)";
                    // The note takes the key the database gave it, so a second save updates the
                    // same row.
                    note.setNoteID(InsertAndGetID(command));
                }
                else
                {
                    // Every column, ExID included, is overwritten from the object, so changing a
                    // note's ExID moves it to another customer or prospect.
                    command.CommandText = "UPDATE usrCustomerNotes SET ExID = @ExID, NoteDateTime = @NoteDateTime, NoteTypeID = @NoteTypeID, NoteSubject = @NoteSubject, Note = @Note, AssignTo = @AssignTo, "
                        + "AvailableFor = @AvailableFor, NoteStatus = @NoteStatus, NotePriority = @NotePriority, ExecutionDateTime = @ExecutionDateTime WHERE ID = @ID";
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
