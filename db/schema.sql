-- The page's tables, and the user that src/Web.config connects as. Loading it again changes nothing.
CREATE DATABASE IF NOT EXISTS pos;
USE pos;
CREATE TABLE IF NOT EXISTS productlevel (
    ProductLevelID INT AUTO_INCREMENT PRIMARY KEY,
    ProductLevelName VARCHAR(100) NOT NULL,
    Deleted TINYINT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS ralrilio_mappingterminal (
    ProductLevelID INT NOT NULL,
    ComputerID INT NOT NULL,
    TerminalCode TEXT NOT NULL,
    PRIMARY KEY (ProductLevelID, ComputerID)
);
CREATE USER IF NOT EXISTS 'pos'@'127.0.0.1' IDENTIFIED BY 'pos';
GRANT SELECT, INSERT, UPDATE, DELETE ON pos.* TO 'pos'@'127.0.0.1';
