/*
 * Plain holder tying a module item to an item with a sale price and a renewal price; the three IDs
 * start at -1 until set.
 */
namespace DorraTecDLL.Business
{
    /// <summary>
    /// A module sold with an item, with its prices (usrItemModuleLinks row).
    /// </summary>
    public class ItemModuleLink
    {
        private int _id;
        private int _itemID;
        private int _moduleItemID;
        /// <summary>
        /// Neither price is set by the constructor, so a new link carries 0 for both until setPrice
        /// and setRenewalPrice are called.
        /// </summary>
        private float _price;
        private float _renewalPrice;

        public ItemModuleLink()
        {
            _id = -1;
            _itemID = -1;
            _moduleItemID = -1;
        }

        /// <summary>
        /// -1 until the link is stored.
        /// </summary>
        public int getID() { return _id; }
        public void setID(int id) { _id = id; }
        public int getItemID() { return _itemID; }
        public void setItemID(int itemID) { _itemID = itemID; }
        public int getModuleItemID() { return _moduleItemID; }
        public void setModuleItemID(int moduleItemID) { _moduleItemID = moduleItemID; }
        public float getPrice() { return _price; }
        public void setPrice(float price) { _price = price; }
        public float getRenewalPrice() { return _renewalPrice; }
        public void setRenewalPrice(float renewalPrice) { _renewalPrice = renewalPrice; }
    }
}
