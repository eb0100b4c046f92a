/*
 * Instruction search match with a title, a subtitle and a target URL.
 */
namespace MelvaDex.Core.ViewItems
{
    public class InstructionViewItem
    {
        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string Url { get; set; }
    }
}
