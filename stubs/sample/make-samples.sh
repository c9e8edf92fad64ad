#!/bin/bash
# make-samples.sh OUTDIR: builds the sample backups (SQLite files standing in for Access .mdb files,
# see stubs/OleDb) and copies the sample CSV files into OUTDIR. Needs sqlite3 (with readfile) and 7z.
# Files already in OUTDIR with these names are replaced.
#
# UnityDBData_sample.mdb (directory backup; directory.sql). Server UNITY01, backup 2024-03-05 14:30:15.
#   All objects in partition PART-1. Subscribers (ObjectID alias "Display Name" extension SMTP), COS-1:
#     SUB-01 jsmith "John Smith" 4301 jsmith@example.com    SUB-07 ewhite "Eve White"   4303 ewhite@example.com
#     SUB-02 mjones "Mary Jones" 4302 mjones@example.com    SUB-08 fgray  "Frank Gray"  4304 fgray@example.com
#     SUB-03 bbrown "Bob Brown"  4399 bbrown@example.com    SUB-09 gblue  "Gina Blue"   4305 gblue@example.com
#     SUB-04 agreen "Alice Green" 9901 agreen@example.com   SUB-10 hgold  "Hank Gold"   4306 hgold@example.com
#     SUB-05 cwhite "Carol White" 5000 cwhite@example.com   SUB-11 kgreen "Kim Green"   4307 kgreen@example.com
#     SUB-06 dblack "Dan Black"  X100 (not a number: range searches skip it)
#     SUB-12 orphan "Olive Orphan" 4350, COSObjectID COS-9 with no COS row: every search drops it (inner
#       join), but the conflict checks still see its extension.
#   Searches: pattern 43%;99% -> 9 (4301-4307, 4399, 9901); range 4300-4399 -> 8; alias "white" -> cwhite,
#     ewhite; SMTP "green" -> agreen, kgreen.
#   CallHandlers: CH-01 "John Smith" 4301 IsPrimary=1 (not a conflict), CH-02 "Sales Menu" 7000 IsPrimary=0.
#   Interviewers: IV-01 "Survey Line" 7100. NameLookupHandlers: NL-01 "Company Directory" 7200.
#   PublicDistributionLists: DL-01 "All Staff" 7300.
#   PrivateListMembers (ObjectID, Alias): SUB-01 jsmith, SUB-02 mjones, SUB-03 bbrown, SUB-10 hgold.
# UnityMessage_sample_1.MDB (Unity-style; messages_1.sql): FromAddress "/o=Example/ou=Site1/cn=Recipients/cn=ALIAS",
#   attachments .wav (8 kHz 8-bit mono; 2500, 2000, 1500, 3000 bytes; no secure message):
#     1 to jsmith from mjones "Budget meeting" ANI 4302, read, urgent
#     2 to mjones from jsmith "Re: Budget meeting" ANI 4301, private
#     3 to bbrown from hgold "Weekly report" ANI 4306
#     4 to hgold from bbrown "Parking permit" ANI 2125550147, read
# UnityMessage_sample_2.MDB (zip-style; messages_2.sql): FromAddress is the sender's SMTP address,
#   each attachment is a zip holding one .wav (msg201.wav ... msg204.wav):
#     1 to jsmith from mjones "Project kickoff" ANI 4302
#     2 to bbrown from jsmith "Server maintenance" ANI 4301, read
#     3 to jsmith from cwhite "Salary review" ANI 5000, IsSecure, private: zip WinZip AES-128, password "secret"
#     4 to agreen from bbrown "Quarterly numbers" ANI 6175550123, urgent
#   Filters: alias "smith" -> 1, 3; subject "review" -> 3; ANI "555" -> 4.
# Broken directory backups: notadatabase.mdb (a text file), UnityDBData_nocallhandlers.mdb (the sample
#   without CallHandlers), UnityDBData_emptysubscribers.mdb (the sample with no Subscribers rows).
# remap.csv (alias/extension remap), row by row:
#   jsmith -> alias john.smith: New (messages to/from jsmith in both files, a PrivateListMembers row)
#   mjones 4302 -> extension 4310: New
#   bbrown 4399 -> alias bob.brown, extension 4311: New (messages, PrivateListMembers row)
#   agreen 9901 -> 7000: Conflict, call handler "Sales Menu"
#   cwhite 5000 -> 7100: Conflict, interviewer "Survey Line"
#   dblack X100 -> 7200: Conflict, name lookup handler "Company Directory"
#   ewhite 4303 -> 7300: Conflict, distribution list "All Staff"
#   fgray 4304 -> 4301: Conflict, subscriber "John Smith"
#   gblue -> alias mjones: Conflict, alias of subscriber "Mary Jones"
#   (OLD_ALIAS blank) 4306 -> alias henry.gold: matched by extension only (Hank Gold): New
#   (no old value) -> nobody/4998: refused, written to the parse-failures file
#   "kgreen","kim.green","4307",... -> alias kim.green: New; all fields quoted, OLD_SMTPADDRESS holds a comma
# remap_missing_heading.csv: no NEW_EXTENSION heading. remap_duplicate_alias.csv: jsmith and mjones
#   both -> newuser. smtp.csv: jsmith@example.com -> john.smith@example.com (New);
#   mjones@example.com -> agreen@example.com (Conflict, subscriber "Alice Green").
set -eu

if [ $# -ne 1 ]; then
    echo "usage: $0 OUTDIR" >&2
    exit 2
fi
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
out=$(cd "$1" && pwd)
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT

le16() { local s; printf -v s '\\x%02x\\x%02x' $(($1 & 255)) $(($1 >> 8 & 255)); printf "$s"; }
le32() { le16 $(($1 & 65535)); le16 $(($1 >> 16)); }

# make_wav FILE SIZE STEP: a SIZE-byte .wav (8 kHz, 8-bit, mono) holding a sawtooth tone.
make_wav() {
    local samples=$(($2 - 44)) i byte
    {
        printf 'RIFF'; le32 $(($2 - 8)); printf 'WAVEfmt '; le32 16; le16 1; le16 1; le32 8000; le32 8000; le16 1; le16 8
        printf 'data'; le32 $samples
        for ((i = 0; i < samples; i++)); do
            printf -v byte '\\x%02x' $((i * $3 % 256))
            printf "$byte"
        done
    } > "$1"
}

cd "$work"
make_wav msg101.wav 2500 8
make_wav msg102.wav 2000 12
make_wav msg103.wav 1500 16
make_wav msg104.wav 3000 6
for n in 1 2 3 4; do
    make_wav msg20$n.wav $((1200 + n * 300)) $((4 + n * 2))
done
7z a -tzip msg201.zip msg201.wav > /dev/null
7z a -tzip msg202.zip msg202.wav > /dev/null
7z a -tzip -mem=AES128 -psecret msg203.zip msg203.wav > /dev/null
7z a -tzip msg204.zip msg204.wav > /dev/null

rm -f "$out/UnityDBData_sample.mdb" "$out/UnityMessage_sample_1.MDB" "$out/UnityMessage_sample_2.MDB" \
    "$out/UnityDBData_nocallhandlers.mdb" "$out/UnityDBData_emptysubscribers.mdb"
sqlite3 "$out/UnityDBData_sample.mdb" < "$here/directory.sql"
cat "$here/messages.sql" "$here/messages_1.sql" | sqlite3 "$out/UnityMessage_sample_1.MDB"
cat "$here/messages.sql" "$here/messages_2.sql" | sqlite3 "$out/UnityMessage_sample_2.MDB"

echo "This is a text file, not a backup database." > "$out/notadatabase.mdb"
cp "$out/UnityDBData_sample.mdb" "$out/UnityDBData_nocallhandlers.mdb"
sqlite3 "$out/UnityDBData_nocallhandlers.mdb" "DROP TABLE CallHandlers; VACUUM;"
cp "$out/UnityDBData_sample.mdb" "$out/UnityDBData_emptysubscribers.mdb"
sqlite3 "$out/UnityDBData_emptysubscribers.mdb" "DELETE FROM Subscribers; VACUUM;"

cp "$here"/remap.csv "$here"/remap_missing_heading.csv "$here"/remap_duplicate_alias.csv "$here"/smtp.csv "$out/"
echo "samples written to $out"
