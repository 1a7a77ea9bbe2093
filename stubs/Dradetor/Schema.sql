-- Stands in for the planning core's database: the plainest schema its SQL runs on.
CREATE TABLE Info (Key TEXT PRIMARY KEY, Value TEXT);
INSERT INTO Info VALUES ('Schema', '1.0');
CREATE TABLE Users (ID INTEGER PRIMARY KEY, Login TEXT UNIQUE COLLATE NOCASE, PasswordHash TEXT, Roles INTEGER, FullName TEXT, Email TEXT, Factory TEXT, Active INTEGER);
-- The default login of SDK clients; its password is empty.
INSERT INTO Users VALUES (1, 'admin', 'e3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855', 3, 'Administrator', '', '', 1);
CREATE TABLE Customers (ID INTEGER PRIMARY KEY, UID TEXT, Name TEXT UNIQUE COLLATE NOCASE, Email TEXT, Phone TEXT, Address TEXT, WebPage TEXT, Picture BLOB);
CREATE TABLE Materials (ID INTEGER PRIMARY KEY, Name TEXT COLLATE NOCASE, AltNames TEXT, BendMaterial TEXT);
CREATE TABLE RawMaterials (ID INTEGER PRIMARY KEY, MaterialID INTEGER, Name TEXT COLLATE NOCASE, AltNames TEXT, Thickness REAL, Film INTEGER, Treatment INTEGER, Surface INTEGER, Settings TEXT);
CREATE TABLE Sheets (ID INTEGER PRIMARY KEY, Material TEXT, RM TEXT, Thickness REAL, Width REAL, Height REAL, Qty INTEGER, Grain INTEGER, Desc TEXT, Comments TEXT);
CREATE TABLE Machines (ID INTEGER PRIMARY KEY, Kind TEXT, Name TEXT, Brand TEXT, Tech INTEGER, Process INTEGER, IsMCAM INTEGER, CodeSender TEXT, CSArgs TEXT, NCExtension TEXT);
CREATE TABLE MachineModels (ID INTEGER PRIMARY KEY, Name TEXT, Tech INTEGER, Process INTEGER, NickName TEXT, Family TEXT, TableName TEXT, Provider TEXT);
INSERT INTO MachineModels VALUES (101, 'Laser 3015', 1, 1, 'L3015', 'Generic/Laser', '3015', 'Flux');
INSERT INTO MachineModels VALUES (102, 'Punch 1250', 2, 1, 'P1250', 'Generic/Punch', '1250', 'Flux');
INSERT INTO MachineModels VALUES (201, 'Press brake 100t', 16, 2, 'PB100', 'Generic/Brake', '3100', 'Flux');
INSERT INTO MachineModels VALUES (301, 'Plasma 2040', 32, 1, 'PL2040', 'Cutters/Generic/Plasma', '2040', 'MetaCAM');
CREATE TABLE Parts (ID INTEGER PRIMARY KEY, Name TEXT COLLATE NOCASE, StateID INTEGER, ErrorCode INTEGER, CADFile TEXT, Material TEXT, RM TEXT, Thickness REAL, BendCount INTEGER, Feasible INTEGER, Weight REAL, Size2D TEXT, Size3D TEXT);
CREATE TABLE Toolings (ID INTEGER PRIMARY KEY, Kind TEXT, PartID INTEGER, MachineID INTEGER, Status INTEGER, StateID INTEGER, ErrorCode INTEGER, UserEdited INTEGER, EstimatedTime REAL, CutLength REAL, PierceCount INTEGER, HitCount INTEGER, LTTPage TEXT, Turret TEXT, Ops INTEGER, Setups INTEGER, Size2D TEXT, Size3D TEXT);
CREATE TABLE Jobs (ID INTEGER PRIMARY KEY, Name TEXT COLLATE NOCASE, StateID INTEGER, JobRef TEXT, JobNumber INTEGER, AuthorName TEXT);
CREATE TABLE JobItems (ID INTEGER PRIMARY KEY, JobID INTEGER, PartID INTEGER, PartName TEXT, PartRevision INTEGER, Qty INTEGER, Customer TEXT, DueDate INTEGER, PONumber TEXT, Priority INTEGER, OrderID INTEGER);
CREATE TABLE Layouts (ID INTEGER PRIMARY KEY, Name TEXT COLLATE NOCASE, StateID INTEGER, MachineID INTEGER, SheetID INTEGER, Material TEXT, RM TEXT, Thickness REAL, Width REAL, Height REAL, Grain INTEGER, Copies INTEGER, CutLength REAL, Hits INTEGER, LTTPage TEXT, Packing REAL, PartsArea REAL, RunTime INTEGER, TotalParts INTEGER, PkgName TEXT);
CREATE TABLE LytParts (ID INTEGER PRIMARY KEY, LytID INTEGER, PartID INTEGER, JobItemID INTEGER, Qty INTEGER);
CREATE TABLE Works (ID INTEGER PRIMARY KEY, Process INTEGER, BatchID INTEGER, ItemType INTEGER, ItemID INTEGER, JobItem INTEGER, MachineID INTEGER, StateID INTEGER, ErrorCode INTEGER, Total INTEGER, Todo INTEGER, OperatorID INTEGER, TSStart INTEGER, TSLast INTEGER);
