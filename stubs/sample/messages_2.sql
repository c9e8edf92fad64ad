-- UnityMessage_sample_2.MDB: zip-style, FromAddress holds an SMTP address, each attachment is a
-- zip holding one .wav; message 3 is secure and its zip is WinZip AES-128 with password "secret".
-- Run from the folder where make-samples.sh made the .zip files.
INSERT INTO Messages VALUES
    (1, 'jsmith', 'mjones', 'Project kickoff',    'mjones@example.com', '4302',       '2024-03-04 11:00:00', 0, 0, 0, 0, readfile('msg201.zip')),
    (2, 'bbrown', 'jsmith', 'Server maintenance', 'jsmith@example.com', '4301',       '2024-03-04 13:20:00', 1, 0, 0, 0, readfile('msg202.zip')),
    (3, 'jsmith', 'cwhite', 'Salary review',      'cwhite@example.com', '5000',       '2024-03-05 09:05:00', 0, 1, 1, 0, readfile('msg203.zip')),
    (4, 'agreen', 'bbrown', 'Quarterly numbers',  'bbrown@example.com', '6175550123', '2024-03-05 17:40:00', 0, 0, 0, 1, readfile('msg204.zip'));
