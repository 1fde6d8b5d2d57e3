namespace DorraTecDLL.Business
{
    /// <summary>
    /// A kind of note; LaterExecution types ask for the date the note is to be acted on.
    /// </summary>
    public class NoteType
    {
        private int _id;
        private bool _laterExecution;

        public NoteType(int id, bool laterExecution)
        {
            _id = id;
            _laterExecution = laterExecution;
        }

        public int GetID() { return _id; }
        public bool GetLaterExecution() { return _laterExecution; }
    }
}
