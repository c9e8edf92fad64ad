-- UnityMessage_sample_1.MDB: Unity-style, FromAddress holds "/o=...", attachments are .wav files.
-- Run from the folder where make-samples.sh made the .wav files.
INSERT INTO Messages VALUES
    (1, 'jsmith', 'mjones', 'Budget meeting',     '/o=Example/ou=Site1/cn=Recipients/cn=mjones', '4302',       '2024-03-01 09:15:00', 1, 0, 0, 1, readfile('msg101.wav')),
    (2, 'mjones', 'jsmith', 'Re: Budget meeting', '/o=Example/ou=Site1/cn=Recipients/cn=jsmith', '4301',       '2024-03-01 10:02:00', 0, 0, 1, 0, readfile('msg102.wav')),
    (3, 'bbrown', 'hgold',  'Weekly report',      '/o=Example/ou=Site1/cn=Recipients/cn=hgold',  '4306',       '2024-03-02 16:45:00', 0, 0, 0, 0, readfile('msg103.wav')),
    (4, 'hgold',  'bbrown', 'Parking permit',     '/o=Example/ou=Site1/cn=Recipients/cn=bbrown', '2125550147', '2024-03-03 08:30:00', 1, 0, 0, 0, readfile('msg104.wav'));
