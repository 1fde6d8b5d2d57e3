-- support_kb, the knowledge base on MariaDB: articles (topics) filed under product categories.
CREATE TABLE topics (
    topic_id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    subject varchar(255) NOT NULL,
    body text NULL
);

CREATE TABLE help_categories (
    category_id int NOT NULL AUTO_INCREMENT PRIMARY KEY,
    parent_id int NULL,
    name varchar(100) NOT NULL
);

CREATE TABLE topics_categories (
    topic_id int NOT NULL,
    category_id int NOT NULL
);
