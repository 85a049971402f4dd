namespace WELVORIO.Models
{
    public class WELVORIOResponse<T>
    {
        public T Result { get; set; }
        public bool IsSuccess { get; set; }
    }
}
