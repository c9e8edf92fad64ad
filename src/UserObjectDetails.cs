namespace Calranex.COBRAS.Backup.Editor
{
    /// <summary>
    /// One subscriber ticked on a remap page, with its old and new values, handed to the
    /// conflict page.
    /// </summary>
    public class UserObjectDetails
    {
        public string Old_Alias { get; set; }
        public string New_Alias { get; set; }
        public string Old_Extension { get; set; }
        public string New_Extension { get; set; }
        public string Old_SMTPAddress { get; set; }
        public string New_SMTPAddress { get; set; }
        public string ObjectID { get; set; }
        public string DisplayName { get; set; }
        public string PartitionObjectID { get; set; }
    }
}
