// Stand-in for Chilkat.Zip of the Chilkat zip library (not served by any registry here).
// Only the members DirectoryBackupDatabaseFunctions calls; the zip work, WinZip AES entries
// included, is done by SharpZipLib. UnlockComponent is a licence check and always refuses.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Chilkat
{
    public class Zip
    {
        private ZipFile _zipFile;

        public string LastErrorText { get; private set; } = "";

        /// <summary>Encryption to use (3 = WinZip AES); reading takes it from each entry.</summary>
        public int Encryption { get; set; }

        /// <summary>AES key length in bits; reading takes it from each entry.</summary>
        public int EncryptKeyLength { get; set; }

        /// <summary>Password used to read encrypted entries.</summary>
        public string DecryptPassword { get; set; }

        /// <summary>The licence check: no code is accepted.</summary>
        public bool UnlockComponent(string unlockCode)
        {
            LastErrorText = "UnlockComponent: no licence for this stand-in, unlock code refused.";
            return false;
        }

        /// <summary>Reads the zip into memory, so the file itself is not held open.</summary>
        public bool OpenZip(string zipPath)
        {
            CloseZip();
            try
            {
                _zipFile = new ZipFile(new MemoryStream(File.ReadAllBytes(zipPath)));
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = "OpenZip failed for " + zipPath + ": " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads the first encrypted entry with DecryptPassword; true if it reads through, or if
        /// no entry is encrypted.
        /// </summary>
        public bool VerifyPassword()
        {
            if (_zipFile == null)
            {
                LastErrorText = "VerifyPassword: no zip open.";
                return false;
            }
            _zipFile.Password = DecryptPassword;
            foreach (ZipEntry entry in _zipFile)
            {
                if (!entry.IsFile || !entry.IsCrypted)
                {
                    continue;
                }
                try
                {
                    using (Stream input = _zipFile.GetInputStream(entry))
                    {
                        input.CopyTo(Stream.Null);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    LastErrorText = "VerifyPassword: " + ex.Message;
                    return false;
                }
            }
            return true;
        }

        public void CloseZip()
        {
            if (_zipFile != null)
            {
                _zipFile.Close();
                _zipFile = null;
            }
        }

        /// <summary>
        /// Writes every entry under folderPath (keeping the entries' sub-folders) and returns the
        /// number of files written, or -1 on failure.
        /// </summary>
        public int Unzip(string folderPath)
        {
            if (_zipFile == null)
            {
                LastErrorText = "Unzip: no zip open.";
                return -1;
            }
            _zipFile.Password = DecryptPassword;
            int count = 0;
            try
            {
                foreach (ZipEntry entry in _zipFile)
                {
                    string target = Path.Combine(folderPath, entry.Name);
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream input = _zipFile.GetInputStream(entry))
                    using (FileStream output = File.Create(target))
                    {
                        input.CopyTo(output);
                    }
                    count++;
                }
            }
            catch (Exception ex)
            {
                LastErrorText = "Unzip failed after " + count + " file(s): " + ex.Message;
                return -1;
            }
            return count;
        }
    }
}
