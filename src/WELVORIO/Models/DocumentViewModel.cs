namespace WELVORIO.Models
{
    public class DocumentViewModel
    {
        public string DocumentName { get; set; }
        public string DocumentPath { get; set; }
    }
}
