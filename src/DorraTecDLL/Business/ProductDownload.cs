/*
 * Plain holder for one downloadable file of an item. The constructor sets only the two IDs to -1
 * and the two strings to empty; the rest start at their type defaults: not the current product,
 * version 0, year 0, order 0, and all three conditions null.
 */
namespace DorraTecDLL.Business
{
    /// <summary>
    /// A downloadable file of an item (usrProductDownloads row); the conditions are module items
    /// that a customer must own, or null.
    /// </summary>
    public class ProductDownload
    {
        private int _id;
        /// <summary>
        /// Holds the item's InItemID as an int, while the download's own ID lives in _id; both
        /// start at -1.
        /// </summary>
        private int _exID;
        private bool _isCurrentProduct;
        private string _fileDescription;
        private string _fileName;
        private float _productVersion;
        private int _productYear;
        private int _downloadOrder;
        /// <summary>
        /// The conditions hold whole ModuleItem objects rather than IDs, so a reader gets the
        /// module item's ID and module ID straight from them.
        /// </summary>
        private ModuleItem _countryCondition;
        private ModuleItem _languageCondition;
        private ModuleItem _additionalCondition;

        /// <summary>
        /// Fields not assigned here keep the defaults listed for the class; nothing else fills them
        /// until a setter runs.
        /// </summary>
        public ProductDownload()
        {
            _id = -1;
            _exID = -1;
            _fileDescription = "";
            _fileName = "";
        }

        /// <summary>
        /// -1 until the download is stored.
        /// </summary>
        public int getID() { return _id; }
        public void setID(int id) { _id = id; }

        /// <summary>
        /// The item's InItemID.
        /// </summary>
        public int getExID() { return _exID; }
        public void setExID(int exID) { _exID = exID; }
        public bool GetIsCurrentProduct() { return _isCurrentProduct; }
        public void SetIsCurrentProduct(bool isCurrentProduct) { _isCurrentProduct = isCurrentProduct; }
        public string getFileDescription() { return _fileDescription; }
        public void setFileDescription(string fileDescription) { _fileDescription = fileDescription; }
        public string getFileName() { return _fileName; }
        public void setFileName(string fileName) { _fileName = fileName; }
        public float getProductVersion() { return _productVersion; }
        public void setProductVersion(float productVersion) { _productVersion = productVersion; }
        public int getProductYear() { return _productYear; }
        public void setProductYear(int productYear) { _productYear = productYear; }
        public int getDownloadOrder() { return _downloadOrder; }
        public void setDownloadOrder(int downloadOrder) { _downloadOrder = downloadOrder; }
        public ModuleItem getCountryCondition() { return _countryCondition; }
        public void setCountryCondition(ModuleItem condition) { _countryCondition = condition; }
        public ModuleItem getLanguageCondition() { return _languageCondition; }
        public void setLanguageCondition(ModuleItem condition) { _languageCondition = condition; }
        public ModuleItem getAdditionalCondition() { return _additionalCondition; }
        public void setAdditionalCondition(ModuleItem condition) { _additionalCondition = condition; }
    }
}
