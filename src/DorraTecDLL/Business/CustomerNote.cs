using System;

namespace DorraTecDLL.Business
{
    /// <summary>
    /// A note kept on a customer or prospect (usrCustomerNotes row). ExID is the customer's
    /// InCustID as text, or "P" and the InProspectID for a prospect.
    /// </summary>
    public class CustomerNote
    {
        private int _noteID;
        private string _exID;
        private DateTime _noteDateTime;
        private int _noteType;
        private string _noteSubject;
        private string _note;
        private int _assignTo;
        private int _availableFor;
        private int _noteStatus;
        private int _notePriority;
        private DateTime _executionDateTime;

        public CustomerNote()
        {
            _noteID = -1;
            _exID = "";
            _noteDateTime = DateTime.Now;
            _noteSubject = "";
            _note = "";
            _assignTo = -1;
            _availableFor = -1;
            _executionDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// -1 until the note is stored.
        /// </summary>
        public int getNoteID() { return _noteID; }
        public void setNoteID(int noteID) { _noteID = noteID; }
        public string getExID() { return _exID; }
        public void setExID(string exID) { _exID = exID; }
        public DateTime getNoteDateTime() { return _noteDateTime; }
        public void setNoteDateTime(DateTime noteDateTime) { _noteDateTime = noteDateTime; }
        public int getNoteType() { return _noteType; }
        public void setNoteType(int noteType) { _noteType = noteType; }
        public string getNoteSubject() { return _noteSubject; }
        public void setNoteSubject(string noteSubject) { _noteSubject = noteSubject; }

        /// <summary>
        /// The note's whole history of comments.
        /// </summary>
        public string getNote() { return _note; }
        public void setNote(string note) { _note = note; }
        public int getAssignTo() { return _assignTo; }
        public void setAssignTo(int assignTo) { _assignTo = assignTo; }
        public int getAvailableFor() { return _availableFor; }
        public void setAvailableFor(int availableFor) { _availableFor = availableFor; }
        public int getNoteStatus() { return _noteStatus; }
        public void setNoteStatus(int noteStatus) { _noteStatus = noteStatus; }
        public int getNotePriority() { return _notePriority; }
        public void setNotePriority(int notePriority) { _notePriority = notePriority; }

        /// <summary>
        /// DateTime.MinValue when the note's type asks for no date.
        /// </summary>
        public DateTime getExecutionDateTime() { return _executionDateTime; }
        public void setExecutionDateTime(DateTime executionDateTime) { _executionDateTime = executionDateTime; }
    }
}
