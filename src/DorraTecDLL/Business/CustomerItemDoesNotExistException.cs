using System;

namespace DorraTecDLL.Business
{
    /// <summary>
    /// Thrown by CustomerItems.getitemByID for an ID the customer does not own.
    /// </summary>
    public class CustomerItemDoesNotExistException : Exception
    {
        public CustomerItemDoesNotExistException(int id)
            : base("Customer product " + id + " does not exist.")
        {
        }
    }
}
