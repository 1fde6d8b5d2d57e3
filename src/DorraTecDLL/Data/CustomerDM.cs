/*
 * Reads and writes customer rows of the Cust table through the DataManager helpers. LoadCustomer
 * fills a Customer object in place from one row and then attaches its product rows from
 * usrCustomerProducts. SaveCustomer writes the editable details back. Both methods accept an open
 * or closed connection and close it again only if they opened it, so a caller can run several
 * calls on one open connection. The UPDATE matches on InCustID alone, so a customer first looked
 * up by CustID must be loaded before it can be saved.
 */
using System;
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Data
{
    public class CustomerDM : DataManager
    {
        /// <summary>
        /// Fills the customer whose InCustID the object holds, or else (-1) whose CustID, with its
        /// products; a customer that is not stored leaves the object as it was.
        /// </summary>
        public Customer LoadCustomer(Customer customer, SqlConnection conn)
        {
            // True only when this call opened the connection; the finally block uses it so that a
            // connection the caller left open stays open.
            bool opened = OpenConnection(conn);
            try
            {
                // The OR lets one query serve both lookups. With InCustID 42 the row with that key
                // matches; with -1 the second clause compares CustID instead. If several rows
                // match, only the first one read is used.
                SqlCommand command = CreateCommand(conn, "SELECT InCustID, CustID, Name, Contact, Email, Tel1, usrCheckedOutBy FROM Cust WHERE InCustID = @InCustID OR (@InCustID = -1 AND CustID = @CustID)",
                    "@InCustID", customer.getInCustomerID(), "@CustID", customer.getCustomerID());
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Returning before any setter runs keeps the object unchanged and skips the
                    // product query.
                    if (!reader.Read()) return customer;
                    customer.setInCustomerID(reader.GetInt32(0));
                    customer.setCustomerID(GetText(reader, 1));
                    customer.setName(GetText(reader, 2));
                    customer.setContact(GetText(reader, 3));
                    customer.setEmail(GetText(reader, 4));
                    customer.setTel1(GetText(reader, 5));
                    // A NULL checkout column becomes -1. SaveCustomer writes that back as NULL,
                    // since it is not above 0.
                    customer.setCheckedOutBy(GetInt(reader, 6, -1));
                }
                // The product query runs only after the first reader is disposed. It filters on
                // the InCustID just read, so a lookup by CustID still finds the products.
                CustomerItems items = new CustomerItems();
                command = CreateCommand(conn, "SELECT ID, ProductID, ExpiryDate, SerialNumber FROM usrCustomerProducts WHERE ExID = @ExID ORDER BY ID",
                    "@ExID", customer.getInCustomerID());
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CustomerItem item = new CustomerItem();
                        item.setID(reader.GetInt32(0));
                        item.setProductID(GetInt(reader, 1, -1));
                        // With a NULL expiry this method never calls the setter, so the item keeps
                        // whatever expiry date it had.
                        if (!reader.IsDBNull(2)) item.setExpiryDate(reader.GetDateTime(2));
                        item.setSerialNumber(GetText(reader, 3));
                        // ExID is the owning customer's InCustID, the same value the query
                        // filtered on.
                        item.setExID(customer.getInCustomerID());
                        items.add(item);
                    }
                }
                // The new list replaces any items the object held; a customer with no products
                // gets an empty list.
                customer.setCustomerItems(items);
                return customer;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Stores the customer's details; a CheckedOutBy of 0 or less is stored as NULL, which
        /// frees the customer.
        /// </summary>
        public void SaveCustomer(Customer customer, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // Boxing to object is what lets a null reach CreateCommand, which sends it as
                // DBNull.
                object checkedOutBy = customer.getCheckedOutBy() > 0 ? (object)customer.getCheckedOutBy() : null;
                // Only the five detail columns change and CustID is never written. An InCustID
                // that matches no row updates nothing and raises no error.
                CreateCommand(conn, "UPDATE Cust SET Name = @Name, Contact = @Contact, Email = @Email, Tel1 = @Tel1, usrCheckedOutBy = @CheckedOutBy WHERE InCustID = @InCustID",
                    "@Name", customer.getName(), "@Contact", customer.getContact(), "@Email", customer.getEmail(),
                    "@Tel1", customer.getTel1(), "@CheckedOutBy", checkedOutBy, "@InCustID", customer.getInCustomerID()).ExecuteNonQuery();
            }
            finally
            {
                if (opened) conn.Close();
            }
        }
    }
}
