/*
 * Loads and saves catalogue items from the Item table along with two child lists: module links in
 * usrItemModuleLinks and downloadable files in usrProductDownloads. LoadItems first reads every
 * matching item into memory, then runs two more queries per item to append its links and
 * downloads, so n items cost 2n+1 queries. SaveItem updates the item row and then inserts or
 * updates each child on the same connection. Download conditions are stored as module item IDs and
 * are loaded as bare ModuleItem objects holding only that ID.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DorraTecDLL.Business;
using DorraTecDLL.Business.Lists;

namespace DorraTecDLL.Data
{
    public class ItemDM : DataManager
    {
        /// <summary>
        /// Loads the items whose code or description contains the filter ("" for all), each with
        /// its module links and downloads.
        /// </summary>
        public Items LoadItems(SqlConnection conn, string filter)
        {
            bool opened = OpenConnection(conn);
            try
            {
                Items items = new Items();
                // The filter is wrapped in % on both sides, so "ab" becomes "%ab%" and matches any
                // code or description containing it. An empty filter gives "%%", which leaves out
                // only items whose code and description are both NULL. A % or _ in the filter
                // keeps its LIKE meaning.
                SqlCommand command = CreateCommand(conn, "SELECT InItemID, ItemID, Descr1, LPMainModuleCode, LPProjectFileName FROM Item WHERE ItemID LIKE @Filter OR Descr1 LIKE @Filter ORDER BY InItemID",
                    "@Filter", "%" + filter + "%");
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Item item = new Item();
                        item.setInItemID(reader.GetInt32(0));
                        item.setItemID(GetText(reader, 1));
                        item.setDescription(GetText(reader, 2));
                        item.setLPMainModuleCode(GetText(reader, 3));
                        item.setLPProjectFileName(GetText(reader, 4));
                        items.add(item);
                    }
                }
                // The links and downloads are read once the item reader is closed, since a
                // connection runs one reader at a time.
                foreach (Item item in items)
                {
                    // These helpers neither open nor close the connection and rely on it being
                    // open here.
                    LoadItemModuleLinks(item, conn);
                    LoadProductDownloads(item, conn);
                }
                return items;
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Appends to the item's existing links rather than replacing them. Nothing here opens the
        /// connection, so the caller must have it open.
        /// </summary>
        private void LoadItemModuleLinks(Item item, SqlConnection conn)
        {
            SqlCommand command = CreateCommand(conn, "SELECT ID, ModuleItemID, Price, RenewalPrice FROM usrItemModuleLinks WHERE ItemID = @ItemID ORDER BY ID",
                "@ItemID", item.getInItemID());
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    ItemModuleLink link = new ItemModuleLink();
                    link.setID(reader.GetInt32(0));
                    link.setItemID(item.getInItemID());
                    link.setModuleItemID(GetInt(reader, 1, -1));
                    // GetDouble needs a SQL float column; the value is narrowed to a float, and
                    // NULL becomes a price of 0.
                    link.setPrice(reader.IsDBNull(2) ? 0 : (float)reader.GetDouble(2));
                    link.setRenewalPrice(reader.IsDBNull(3) ? 0 : (float)reader.GetDouble(3));
                    item.addItemModuleLink(link);
                }
            }
        }

        /// <summary>
        /// Downloads are tied to the item through ExID, which holds its InItemID. Like the links,
        /// they are appended and need an already open connection.
        /// </summary>
        private void LoadProductDownloads(Item item, SqlConnection conn)
        {
            SqlCommand command = CreateCommand(conn, "SELECT ID, IsCurrentProduct, FileDescription, FileName, ProductVersion, ProductYear, DownloadOrder, CountryCondition, LanguageCondition, AdditionalCondition FROM usrProductDownloads WHERE ExID = @ExID ORDER BY ID",
                "@ExID", item.getInItemID());
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    ProductDownload download = new ProductDownload();
                    download.setID(reader.GetInt32(0));
                    download.setExID(item.getInItemID());
                    // A NULL flag reads as false.
                    download.SetIsCurrentProduct(!reader.IsDBNull(1) && reader.GetBoolean(1));
                    download.setFileDescription(GetText(reader, 2));
                    download.setFileName(GetText(reader, 3));
                    // A NULL version reads as 0, as do a NULL year and a NULL order below.
                    download.setProductVersion(reader.IsDBNull(4) ? 0 : (float)reader.GetDouble(4));
                    download.setProductYear(GetInt(reader, 5, 0));
                    download.setDownloadOrder(GetInt(reader, 6, 0));
                    // Each condition column holds a module item ID or NULL; see GetCondition.
                    download.setCountryCondition(GetCondition(reader, 7));
                    download.setLanguageCondition(GetCondition(reader, 8));
                    download.setAdditionalCondition(GetCondition(reader, 9));
                    item.addProductDownload(download);
                }
            }
        }

        /// <summary>
        /// Builds a placeholder that holds only the ID, with -1 as its second constructor argument
        /// and no description. For a NULL column it gives null, which SaveItem turns back into NULL
        /// through ConditionID.
        /// </summary>
        private static ModuleItem GetCondition(SqlDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? null : new ModuleItem(reader.GetInt32(column), -1);
        }

        /// <summary>
        /// Stores the item's header fields, then inserts or updates each of its module links and
        /// downloads (ID -1 inserts and takes the new ID).
        /// </summary>
        public void SaveItem(Item item, SqlConnection conn)
        {
            bool opened = OpenConnection(conn);
            try
            {
                // The item row is matched on InItemID, so its ItemID code can be changed. No item
                // row is ever inserted here.
                CreateCommand(conn, "UPDATE Item SET ItemID = @ItemID, Descr1 = @Descr1, LPMainModuleCode = @LPMainModuleCode, LPProjectFileName = @LPProjectFileName WHERE InItemID = @InItemID",
                    "@ItemID", item.getItemID(), "@Descr1", item.getDescription(), "@LPMainModuleCode", item.getLPMainModuleCode(),
                    "@LPProjectFileName", item.getLPProjectFileName(), "@InItemID", item.getInItemID()).ExecuteNonQuery();
                // The loops only insert or update, so a link or download taken out of a list stays
                // in the database.
                foreach (ItemModuleLink link in item.getItemModuleLinks())
                {
                    // Each link gets its own command, so no parameters carry over between rows.
                    // The link's own ItemID is written rather than the item's, so a new link must
                    // already hold the item's InItemID.
                    SqlCommand command = CreateCommand(conn, "",
                        "@ItemID", link.getItemID(), "@ModuleItemID", link.getModuleItemID(), "@Price", link.getPrice(),
                        "@RenewalPrice", link.getRenewalPrice(), "@ID", link.getID());
                    if (link.getID() == -1)
                    {
                        command.CommandText = "INSERT INTO usrItemModuleLinks (ItemID, ModuleItemID, Price, RenewalPrice) VALUES (@ItemID, @ModuleItemID, @Price, @RenewalPrice)";
                        // The new key replaces -1, so a later save updates this link instead of
                        // inserting it again.
                        link.setID(InsertAndGetID(command));
                    }
                    else
                    {
                        command.CommandText = "UPDATE usrItemModuleLinks SET ItemID = @ItemID, ModuleItemID = @ModuleItemID, Price = @Price, RenewalPrice = @RenewalPrice WHERE ID = @ID";
                        command.ExecuteNonQuery();
                    }
                }
                // Downloads follow the same insert-or-update pattern; a new download must already
                // hold the item's InItemID in ExID, since it is not copied here.
                foreach (ProductDownload download in item.getProductDownloads())
                {
                    SqlCommand command = CreateCommand(conn, "",
                        "@ExID", download.getExID(), "@IsCurrentProduct", download.GetIsCurrentProduct(),
                        "@FileDescription", download.getFileDescription(), "@FileName", download.getFileName(),
                        "@ProductVersion", download.getProductVersion(), "@ProductYear", download.getProductYear(),
                        "@DownloadOrder", download.getDownloadOrder(), "@CountryCondition", ConditionID(download.getCountryCondition()),
                        "@LanguageCondition", ConditionID(download.getLanguageCondition()),
                        "@AdditionalCondition", ConditionID(download.getAdditionalCondition()), "@ID", download.getID());
                    if (download.getID() == -1)
                    {
                        command.CommandText = "INSERT INTO usrProductDownloads (ExID, IsCurrentProduct, FileDescription, FileName, ProductVersion, ProductYear, DownloadOrder, CountryCondition, LanguageCondition, AdditionalCondition) "
                            + "VALUES (@ExID, @IsCurrentProduct, @FileDescription, @FileName, @ProductVersion, @ProductYear, @DownloadOrder, @CountryCondition, @LanguageCondition, @AdditionalCondition)";
                        download.setID(InsertAndGetID(command));
                    }
                    else
                    {
                        command.CommandText = "UPDATE usrProductDownloads SET ExID = @ExID, IsCurrentProduct = @IsCurrentProduct, FileDescription = @FileDescription, FileName = @FileName, ProductVersion = @ProductVersion, "
                            + "ProductYear = @ProductYear, DownloadOrder = @DownloadOrder, CountryCondition = @CountryCondition, LanguageCondition = @LanguageCondition, AdditionalCondition = @AdditionalCondition WHERE ID = @ID";
                        command.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                if (opened) conn.Close();
            }
        }

        /// <summary>
        /// Does the reverse of GetCondition: a missing condition becomes null and is sent as NULL,
        /// otherwise the module item's ID is sent.
        /// </summary>
        private static object ConditionID(ModuleItem condition)
        {
            return condition == null ? null : (object)condition.getID();
        }
    }
}
