/*
 * A messenger message with no payload; receivers get only its type and sender.
 */
using MvvmCross.Plugin.Messenger;

namespace MelvaDex.Core.Messages
{
    public class UpdateCountryLanguageMessage : MvxMessage
    {
        public UpdateCountryLanguageMessage(object sender) : base(sender)
        {
        }
    }
}
