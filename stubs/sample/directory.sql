-- Directory backup (UnityDBData_sample.mdb): the tables and columns the editor reads.
-- Column types as Jet gives them; text compares without case, as in Jet.
CREATE TABLE VersionInfo (UnityServerName TEXT COLLATE NOCASE, BackupStartTime DATETIME);
CREATE TABLE COS (ObjectID TEXT COLLATE NOCASE PRIMARY KEY, DisplayName TEXT COLLATE NOCASE);
CREATE TABLE Subscribers (ObjectID TEXT COLLATE NOCASE PRIMARY KEY, Alias TEXT COLLATE NOCASE, DisplayName TEXT COLLATE NOCASE,
    DTMFAccessID TEXT COLLATE NOCASE, SMTPAddress TEXT COLLATE NOCASE, PartitionObjectID TEXT COLLATE NOCASE, COSObjectID TEXT COLLATE NOCASE);
CREATE TABLE CallHandlers (ObjectID TEXT COLLATE NOCASE PRIMARY KEY, TextName TEXT COLLATE NOCASE, DTMFAccessID TEXT COLLATE NOCASE,
    IsPrimary BIT, PartitionObjectID TEXT COLLATE NOCASE);
CREATE TABLE Interviewers (ObjectID TEXT COLLATE NOCASE PRIMARY KEY, DisplayName TEXT COLLATE NOCASE, DTMFAccessID TEXT COLLATE NOCASE,
    PartitionObjectID TEXT COLLATE NOCASE);
CREATE TABLE NameLookupHandlers (ObjectID TEXT COLLATE NOCASE PRIMARY KEY, DisplayName TEXT COLLATE NOCASE, DTMFAccessID TEXT COLLATE NOCASE,
    PartitionObjectID TEXT COLLATE NOCASE);
CREATE TABLE PublicDistributionLists (ObjectID TEXT COLLATE NOCASE PRIMARY KEY, DisplayName TEXT COLLATE NOCASE, DTMFAccessID TEXT COLLATE NOCASE,
    PartitionObjectID TEXT COLLATE NOCASE);
-- ObjectID is the member subscriber's ObjectID.
CREATE TABLE PrivateListMembers (ObjectID TEXT COLLATE NOCASE, Alias TEXT COLLATE NOCASE);

INSERT INTO VersionInfo VALUES ('UNITY01', '2024-03-05 14:30:15');
INSERT INTO COS VALUES ('COS-1', 'Default COS');

INSERT INTO Subscribers VALUES
    ('SUB-01', 'jsmith', 'John Smith',   '4301', 'jsmith@example.com', 'PART-1', 'COS-1'),
    ('SUB-02', 'mjones', 'Mary Jones',   '4302', 'mjones@example.com', 'PART-1', 'COS-1'),
    ('SUB-03', 'bbrown', 'Bob Brown',    '4399', 'bbrown@example.com', 'PART-1', 'COS-1'),
    ('SUB-04', 'agreen', 'Alice Green',  '9901', 'agreen@example.com', 'PART-1', 'COS-1'),
    ('SUB-05', 'cwhite', 'Carol White',  '5000', 'cwhite@example.com', 'PART-1', 'COS-1'),
    ('SUB-06', 'dblack', 'Dan Black',    'X100', 'dblack@example.com', 'PART-1', 'COS-1'),
    ('SUB-07', 'ewhite', 'Eve White',    '4303', 'ewhite@example.com', 'PART-1', 'COS-1'),
    ('SUB-08', 'fgray',  'Frank Gray',   '4304', 'fgray@example.com',  'PART-1', 'COS-1'),
    ('SUB-09', 'gblue',  'Gina Blue',    '4305', 'gblue@example.com',  'PART-1', 'COS-1'),
    ('SUB-10', 'hgold',  'Hank Gold',    '4306', 'hgold@example.com',  'PART-1', 'COS-1'),
    ('SUB-11', 'kgreen', 'Kim Green',    '4307', 'kgreen@example.com', 'PART-1', 'COS-1'),
    -- no COS row COS-9: the searches' inner join drops this subscriber
    ('SUB-12', 'orphan', 'Olive Orphan', '4350', 'orphan@example.com', 'PART-1', 'COS-9');

INSERT INTO CallHandlers VALUES
    ('CH-01', 'John Smith', '4301', 1, 'PART-1'),
    ('CH-02', 'Sales Menu', '7000', 0, 'PART-1');
INSERT INTO Interviewers VALUES ('IV-01', 'Survey Line', '7100', 'PART-1');
INSERT INTO NameLookupHandlers VALUES ('NL-01', 'Company Directory', '7200', 'PART-1');
INSERT INTO PublicDistributionLists VALUES ('DL-01', 'All Staff', '7300', 'PART-1');

INSERT INTO PrivateListMembers VALUES
    ('SUB-01', 'jsmith'),
    ('SUB-02', 'mjones'),
    ('SUB-03', 'bbrown'),
    ('SUB-10', 'hgold');
