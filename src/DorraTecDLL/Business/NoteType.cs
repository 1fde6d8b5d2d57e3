namespace DorraTecDLL.Business
{
    /// <summary>
    /// A kind of note; LaterExecution types ask for the date the note is to be acted on.
    /// </summary>
    public class NoteType
    {
        private int _id;
        private string _name;
        private bool _laterExecution;

        public NoteType(int id, string name, bool laterExecution)
        {
            _id = id;
            _name = name;
            _laterExecution = laterExecution;
        }

        public int GetID() { return _id; }
        public string GetName() { return _name; }
        public bool GetLaterExecution() { return _laterExecution; }
    }
}
