/*
 * Typed lists built on BusinessList, each adding only the lookups its callers use. The two ID
 * lookups handle a miss differently: Items.getitemByID returns null, while
 * CustomerItems.getitemByID throws CustomerItemDoesNotExistException. Every by-index getter passes
 * through getByIndex, so a position outside the list yields null.
 */
namespace DorraTecDLL.Business.Lists
{
    public class Items : BusinessList<Item>
    {
        /// <summary>
        /// Finds an item by its InItemID; null when there is none.
        /// </summary>
        public Item getitemByID(int inItemID)
        {
            return _items.Find(delegate(Item item) { return item.getInItemID() == inItemID; });
        }
    }

    public class ModuleItems : BusinessList<ModuleItem>
    {
    }

    public class CustomerItems : BusinessList<CustomerItem>
    {
        public CustomerItem getitemByID(int id)
        {
            CustomerItem found = _items.Find(delegate(CustomerItem item) { return item.getID() == id; });
            if (found == null) throw new CustomerItemDoesNotExistException(id);
            return found;
        }

        public void RemoveCustomerItem(CustomerItem item)
        {
            // List.Remove compares with Equals, which CustomerItem does not override, so only the
            // same object is removed; one not in the list leaves it unchanged.
            _items.Remove(item);
        }
    }

    public class CustomerItemModules : BusinessList<CustomerItemModule>
    {
    }

    public class NoteTypes : BusinessList<NoteType>
    {
        public NoteType GetNoteTypeByIndex(int index)
        {
            return getByIndex(index);
        }
    }

    public class CustomerNotes : BusinessList<CustomerNote>
    {
        public CustomerNote getNoteByIndex(int index)
        {
            return getByIndex(index);
        }
    }

    public class ReportFields : BusinessList<ReportField>
    {
        public ReportField getFieldByIndex(int index)
        {
            return getByIndex(index);
        }
    }

    public class ReportFieldOptions : BusinessList<ReportFieldOption>
    {
        public ReportFieldOption getOptionByIndex(int index)
        {
            return getByIndex(index);
        }
    }
}
