-- doklady.sdf, the queue on the device: documents (D) with their lines (Dpol) and barcode
-- changes (EAN) waiting to be sent, and the database version (skonfig).
CREATE TABLE D (ID INTEGER PRIMARY KEY, Cislo nvarchar(20), TYPDOKLADU int, FIRMID nvarchar(10), OFFICEID nvarchar(10), sent bit NOT NULL DEFAULT 0);
CREATE TABLE Dpol (ID INTEGER PRIMARY KEY, RefAg int NOT NULL, STORECARDID nvarchar(10), QUANTITY float);
CREATE TABLE EAN (ID nvarchar(10) PRIMARY KEY, EAN nvarchar(50));
CREATE TABLE skonfig (verze int);
INSERT INTO skonfig (verze) VALUES (101);
