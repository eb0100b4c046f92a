/*
 * Navigation argument carrying the page address and heading for an instruction view.
 */
namespace MelvaDex.Core.Parameter
{
    public class InstructionParameter
    {
        public string Url { get; set; }

        public string Title { get; set; }
    }
}
