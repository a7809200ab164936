namespace Mbox2Nsf
{
    /// <summary>
    /// One row of the file grid; the grid binds to its properties.
    /// </summary>
    public class PPF_FileDetail
    {
        public string FileName { get; set; }
    }
}
