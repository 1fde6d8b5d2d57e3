/*
 * Holds an item's header fields plus two lists, module links and downloads, that are looked up and
 * replaced by their own ID. Lookups return null on a miss; updates replace the entry in place and
 * do nothing when no entry has that ID, so they never add. SaveItem hands the whole item to ItemDM
 * with the caller's connection.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DorraTecDLL.Data;

namespace DorraTecDLL.Business
{
    /// <summary>
    /// A product item (Item row) with the modules it links to and its downloads.
    /// </summary>
    public class Item
    {
        private int _inItemID;
        private string _itemID;
        private string _description;
        private string _lpMainModuleCode;
        private string _lpProjectFileName;
        private List<ItemModuleLink> _itemModuleLinks;
        private List<ProductDownload> _productDownloads;

        public Item()
        {
            _inItemID = -1;
            _itemID = "";
            _description = "";
            _lpMainModuleCode = "";
            _lpProjectFileName = "";
            _itemModuleLinks = new List<ItemModuleLink>();
            _productDownloads = new List<ProductDownload>();
        }

        public int getInItemID() { return _inItemID; }
        public void setInItemID(int inItemID) { _inItemID = inItemID; }
        public string getItemID() { return _itemID; }
        public void setItemID(string itemID) { _itemID = itemID; }
        public string getDescription() { return _description; }
        public void setDescription(string description) { _description = description; }
        public string getLPMainModuleCode() { return _lpMainModuleCode; }
        public void setLPMainModuleCode(string lpMainModuleCode) { _lpMainModuleCode = lpMainModuleCode; }
        public string getLPProjectFileName() { return _lpProjectFileName; }
        public void setLPProjectFileName(string lpProjectFileName) { _lpProjectFileName = lpProjectFileName; }
        /// <summary>
        /// These getters return the item's own lists, so a caller who adds to or removes from them
        /// changes the item.
        /// </summary>
        public List<ItemModuleLink> getItemModuleLinks() { return _itemModuleLinks; }
        public List<ProductDownload> getProductDownloads() { return _productDownloads; }

        public ItemModuleLink getItemModuleLinkByID(int id)
        {
            // List.Find returns null when no link matches; with several unstored links, each still
            // at ID -1, asking for -1 returns the first.
            return _itemModuleLinks.Find(delegate(ItemModuleLink link) { return link.getID() == id; });
        }

        public void addItemModuleLink(ItemModuleLink link)
        {
            _itemModuleLinks.Add(link);
        }

        /// <summary>
        /// Puts the link in place of the one with the same ID.
        /// </summary>
        public void updateItemModuleLink(ItemModuleLink link)
        {
            int index = _itemModuleLinks.FindIndex(delegate(ItemModuleLink l) { return l.getID() == link.getID(); });
            // A link whose ID is not present is dropped rather than added; a link at -1 replaces
            // the first unstored link.
            if (index >= 0) _itemModuleLinks[index] = link;
        }

        public ProductDownload getProductDownloadByID(int id)
        {
            return _productDownloads.Find(delegate(ProductDownload download) { return download.getID() == id; });
        }

        public void addProductDownload(ProductDownload download)
        {
            _productDownloads.Add(download);
        }

        /// <summary>
        /// Puts the download in place of the one with the same ID.
        /// </summary>
        public void updateProductDownload(ProductDownload download)
        {
            int index = _productDownloads.FindIndex(delegate(ProductDownload d) { return d.getID() == download.getID(); });
            // Same rule as for links: no match, no change; a download at -1 replaces the first
            // unstored one.
            if (index >= 0) _productDownloads[index] = download;
        }

        /// <summary>
        /// Stores the header fields, then the module links and downloads held on the item.
        /// </summary>
        public void SaveItem(SqlConnection conn)
        {
            new ItemDM().SaveItem(this, conn);
        }
    }
}
