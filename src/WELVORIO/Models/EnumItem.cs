namespace WELVORIO.Models
{
    public class EnumItem
    {
        public int Value { get; set; }
        public string Description { get; set; }
    }
}
