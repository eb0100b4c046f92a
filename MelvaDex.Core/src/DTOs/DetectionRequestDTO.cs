/*
 * Detection request: a unique id, a client id, language and country codes, and the data carried as
 * a string.
 */
namespace MelvaDex.Core.DTOs
{
    public class DetectionRequestDTO
    {
        public string UniqueId { get; set; }

        public string ClientId { get; set; }

        public string Language { get; set; }

        public string Country { get; set; }

        public string Data { get; set; }
    }
}
