/*
 * Pairs a RecordId with a ReadYN flag for one news entry.
 */
namespace WELVORIO.ApiServices.Requests
{
    public class EmployeeNewsRequest
    {
        public bool ReadYN { get; set; }

        public int RecordId { get; set; }
    }
}
