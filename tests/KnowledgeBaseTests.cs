/*
 * Tests the note form's article features against a knowledge base reached over ODBC and the
 * program's SQL databases. xUnit runs the constructor before each test; it files two articles
 * under categories named after a digit-free product name with 1 and 2 appended. OnNewNote builds a
 * Catalog whose item takes that name, adds a second product with US appended, makes the customer
 * current and opens New Note. The given check runs inside the form before it is cancelled. The
 * tests then compare combo contents, captured values, received mail and Ui.Messages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorraTecDLL.Data;
using Xunit;

namespace VeldeRex.Tests
{
    /// <summary>
    /// The note form's articles: a product with two versions in the knowledge base, one article
    /// for each, filed under "Payroll X 1" directly and under a child of "Payroll X 2".
    /// </summary>
    public class KnowledgeBaseTests
    {
        /// <summary>
        /// Letters has no digits, so the only digits in the category names are the version numbers
        /// added below.
        /// </summary>
        private readonly string _name = "Payroll" + Data.Letters();
        private readonly string _articleV1, _articleV2;
        private readonly int _topicV1, _topicV2;

        public KnowledgeBaseTests()
        {
            _articleV1 = "Install " + _name + " 1";
            _articleV2 = "Upgrade " + _name + " 2";
            _topicV1 = Data.Kb("INSERT INTO topics (subject, body) VALUES (?, ?)", _articleV1, "<p>Run setup for version 1</p>");
            _topicV2 = Data.Kb("INSERT INTO topics (subject, body) VALUES (?, ?)", _articleV2, "<p>Run the upgrade</p>");
            int v1 = Data.Kb("INSERT INTO help_categories (parent_id, name) VALUES (NULL, ?)", _name + " 1");
            int v2 = Data.Kb("INSERT INTO help_categories (parent_id, name) VALUES (NULL, ?)", _name + " 2");
            int v2Setup = Data.Kb("INSERT INTO help_categories (parent_id, name) VALUES (?, 'Setup')", v2);
            Data.Kb("INSERT INTO topics_categories (topic_id, category_id) VALUES (?, ?)", _topicV1, v1);
            Data.Kb("INSERT INTO topics_categories (topic_id, category_id) VALUES (?, ?)", _topicV2, v2Setup);
        }

        /// <summary>
        /// Opens New Note for a customer who owns the product in both versions and runs the
        /// check on the note form.
        /// </summary>
        private string OnNewNote(string email, Action<Form> check)
        {
            Catalog catalog = new Catalog(email);
            // Renaming the catalog's item to the shared name ties it to the seeded categories.
            Data.Scalar(Data.Main, "UPDATE Item SET Descr1 = @d WHERE InItemID = @i", "@d", _name, "@i", catalog.ItemID);
            int usItem = Data.Insert(Data.Main, "Item", "ItemID", "US" + catalog.Code, "Descr1", _name + "US");
            // The customer's second product is the shared name plus US; the tests expect it to
            // bring up version 2's article.
            Data.Insert(Data.Main, "usrCustomerProducts", "ExID", catalog.InCustID, "ProductID", usItem, "ExpiryDate", DateTime.Today);
            Ui.Run(() =>
            {
                frmMain main = Ui.MainWindow();
                main.setCurrentCustomer(new CustomerDM().LoadCustomer(new DorraTecDLL.Business.Customer(catalog.CustID), main.sqlConnMain));
                // The check runs while the note form is open; the form is then closed with Cancel
                // as its result.
                Ui.Answer(form => { check(form); form.DialogResult = DialogResult.Cancel; });
                Ui.Menu(main, "menuItem6");
            });
            return catalog.Code;
        }

        private static string[] Items(ComboBox combo)
        {
            // Bound items are DataRowViews read by their Name column; other items are used as
            // their text.
            return combo.Items.Cast<object>().Select(o => o is System.Data.DataRowView ? (string)((System.Data.DataRowView)o)["Name"] : o.ToString()).ToArray();
        }

        [Fact]
        public void TheNoteFormListsTheNoteTypesTheCustomersProductsAndAllArticles()
        {
            OnNewNote("", form =>
            {
                Assert.Equal(new[] { "Call", "Email", "Task" }, Items(Ui.Get<ComboBox>(form, "cmbNoteType")));
                Assert.Equal(new[] { _name, _name + "US" }, Items(Ui.Get<ComboBox>(form, "cmbProducts")));
                string[] articles = Items(Ui.Get<ComboBox>(form, "cmbArticles"));
                Assert.Contains(_articleV1, articles);
                Assert.Contains(_articleV2, articles);
            });
        }

        [Fact]
        public void PickingAProductListsItsArticlesAndAUsProductSearchesVersionTwo()
        {
            string[] plain = null, us = null;
            OnNewNote("", form =>
            {
                ComboBox products = Ui.Get<ComboBox>(form, "cmbProducts");
                // Index 1 is the US product and index 0 the plain one; each list is expected to
                // hold only its own version's article.
                products.SelectedIndex = 1;
                us = Items(Ui.Get<ComboBox>(form, "cmbArticles"));
                products.SelectedIndex = 0;
                plain = Items(Ui.Get<ComboBox>(form, "cmbArticles"));
            });
            Assert.Equal(new[] { _articleV1 }, plain);
            Assert.Equal(new[] { _articleV2 }, us);
        }

        [Fact]
        public void EmailThisArticleSendsItsBodyToTheCustomerAndNothingWithoutAnAddress()
        {
            string address = Data.Unique("cust") + "@mail.example";
            OnNewNote(address, form =>
            {
                Ui.Get<ComboBox>(form, "cmbArticles").Text = _articleV1;
                // Accepts the box the send is expected to show.
                Ui.Answer(DialogResult.OK);
                Ui.Call(form, "btnEmailArticle_Click");
            });
            string mail = Data.MailTo(address);
            Assert.NotNull(mail);
            Assert.Contains("Subject: Response: " + _articleV1, mail);
            Assert.Contains("Run setup for version 1", mail);
            Assert.Equal(new[] { "Email sent successfully" }, Ui.Messages.ToArray());

            // Without a customer email address, the click is expected to show no message.
            OnNewNote("", form =>
            {
                Ui.Get<ComboBox>(form, "cmbArticles").Text = _articleV1;
                Ui.Call(form, "btnEmailArticle_Click");
            });
            Assert.Empty(Ui.Messages);

            string other = Data.Unique("none") + "@mail.example";
            OnNewNote(other, form =>
            {
                Ui.Get<ComboBox>(form, "cmbArticles").Text = "No article " + _name;
                Ui.Answer(DialogResult.OK);
                Ui.Call(form, "btnEmailArticle_Click");
            });
            Assert.Equal(new[] { "No article has this subject; nothing was sent." }, Ui.Messages.ToArray());
            // Waits only two seconds, since no mail is expected.
            Assert.Null(Data.MailTo(other, 2));
        }

        [Fact]
        public void FindArticleOpensThePreviewerOnTheArticleAndHandsBackTheOnePickedAndEmailed()
        {
            string address = Data.Unique("find") + "@mail.example";
            int shownTopic = -1;
            string article = null;
            OnNewNote(address, form =>
            {
                Ui.Get<ComboBox>(form, "cmbArticles").Text = _articleV1;
                // The previewer handler records the topic it opened on, selects the version 2
                // article, emails it and closes with OK.
                Ui.Answer(previewer =>
                {
                    shownTopic = ((ArticlePreviewer)previewer).GetTopicID();
                    ListBox topics = Ui.Get<ListBox>(previewer, "lstTopics");
                    topics.SelectedIndex = topics.Items.IndexOf(_articleV2);
                    Ui.Answer(DialogResult.OK);
                    Ui.Call(previewer, "btnEmail_Click");
                    previewer.DialogResult = DialogResult.OK;
                });
                Ui.Call(form, "btnFindArticle_Click");
                article = Ui.Get<ComboBox>(form, "cmbArticles").Text;
                // emailedAddress is expected to hold the customer address the previewer sent to.
                Assert.Equal(address, ((NoteFrm)form).emailedAddress);
            });
            // The previewer opened on the article chosen in the combo, but the article picked in
            // it is the one mailed and handed back to the combo.
            Assert.Equal(_topicV1, shownTopic);
            Assert.Equal(_articleV2, article);
            string mail = Data.MailTo(address);
            Assert.Contains("Subject: Response: " + _articleV2, mail);
            Assert.Contains("Run the upgrade", mail);
        }
    }
}
