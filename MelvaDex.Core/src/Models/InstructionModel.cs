namespace MelvaDex.Core.Models
{
    /// <summary>
    /// One catalog search hit; System names the product system and is shown as the subtitle.
    /// </summary>
    public class InstructionModel
    {
        public string Title { get; set; }
        public string System { get; set; }
        public string Url { get; set; }
    }
}
