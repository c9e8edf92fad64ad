-- Message backup (UnityMessage_*.MDB): the tables the editor reads. Column types as Jet gives
-- them (index INT, flags BIT, ArrivalTime DATETIME, the attachment BLOB); text compares without case.
CREATE TABLE MDBVersion (Version INT);
CREATE TABLE Messages ([index] INT PRIMARY KEY, toAlias TEXT COLLATE NOCASE, fromAlias TEXT COLLATE NOCASE,
    Subject TEXT COLLATE NOCASE, FromAddress TEXT COLLATE NOCASE, CallerANI TEXT COLLATE NOCASE, ArrivalTime DATETIME,
    [Read] BIT, IsSecure BIT, SensitivityPrivate BIT, PriorityUrgent BIT, MessageAttachment BLOB);
INSERT INTO MDBVersion VALUES (1);
