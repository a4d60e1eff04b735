-- StockView database (SQLite): the OM, OF and OC-profile tables the page reads, with their reference rows.

-- OM: the sell-off choices.
CREATE TABLE SellOffStock (SellOfStock TEXT NOT NULL, Value TEXT NOT NULL, SortOrder INTEGER NOT NULL);
INSERT INTO SellOffStock VALUES ('Sell of Today''s stock', 'TODAYFREE', 1);
INSERT INTO SellOffStock VALUES ('Sell of Receivable stock', 'RECVFREE', 2);
INSERT INTO SellOffStock VALUES ('Sell of DP stock', 'DPFREE', 3);
INSERT INTO SellOffStock VALUES ('Sell of POOL stock', 'POOLFREE', 4);
INSERT INTO SellOffStock VALUES ('Sell of DP + POOL stock', 'DPPOOLFREE', 5);

-- OM: the requests the page makes of the RMS.
CREATE TABLE RMSRequest (
    RequestId INTEGER PRIMARY KEY AUTOINCREMENT, UserId INTEGER, GroupId INTEGER, UserCode TEXT, GroupCode TEXT,
    RequestType INTEGER, QueuePath TEXT, ManagerVersion TEXT, Remarks TEXT, RequestTime TEXT);

-- OM: the RMS's stock snapshot, a row per user, exchange and scrip; the columns named by number hold
-- the values of those template column ids ("1": the exchange flag, "31": symbol, "5002": ISIN).
CREATE TABLE RMSStockSnapshot (
    UserId INTEGER NOT NULL,
    ExchangeId INTEGER NOT NULL,
    "1" TEXT,
    "7" TEXT,
    "31" TEXT,
    "32" TEXT,
    "5001" TEXT,
    "5002" TEXT,
    "76" TEXT,
    "8" TEXT,
    "5003" TEXT,
    "5004" TEXT,
    "5005" TEXT,
    "5006" TEXT,
    "5007" TEXT,
    "5008" TEXT,
    "5009" TEXT,
    "5010" TEXT,
    "5011" TEXT,
    "5012" TEXT,
    "5013" TEXT,
    "5014" TEXT,
    "5015" TEXT,
    "5016" TEXT,
    "5017" TEXT,
    "5018" TEXT,
    "5019" TEXT,
    "5020" TEXT,
    "5021" TEXT,
    "5022" TEXT,
    "5023" TEXT,
    "5024" TEXT,
    "5025" TEXT,
    "5026" TEXT,
    "5030" TEXT,
    "5031" TEXT,
    "5032" TEXT,
    "5033" TEXT,
    "5034" TEXT,
    "5035" TEXT,
    "5036" TEXT,
    "5037" TEXT,
    "5038" TEXT,
    "5039" TEXT,
    "5041" TEXT,
    "5042" TEXT,
    "5043" TEXT,
    "5044" TEXT,
    "5045" TEXT,
    "5046" TEXT,
    "5082" TEXT,
    "5083" TEXT,
    "5084" TEXT,
    "5085" TEXT);

-- OC profile: the users' saved column templates ("|"-separated ids and names).
CREATE TABLE UserTemplate (UserCode TEXT NOT NULL, TemplateType INTEGER NOT NULL, AssignedColumns TEXT, AssignedColumnNames TEXT);
