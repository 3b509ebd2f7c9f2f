/*
 * Serializable holder for a single record name.
 */
namespace AccountApplication.Model
{
    [System.Serializable]
    public class FileModel
    {
        public FileModel()
        {
        }

        public string RecordName { get; set; }
    }
}
