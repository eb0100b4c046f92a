/*
 * Defines three MvvmCross messenger messages of identical shape, each carrying its sender and one
 * accepted flag; subscribers tell the first, second and third page apart only by message type.
 */
using MvvmCross.Plugin.Messenger;

namespace MelvaDex.Core.Messages
{
    public class FirstPageAcceptedMessage : MvxMessage
    {
        /// <summary>
        /// A public mutable field, set by the constructor and not guarded afterwards.
        /// </summary>
        public bool IsAccepted;

        public FirstPageAcceptedMessage(object sender, bool isAccepted) : base(sender)
        {
            IsAccepted = isAccepted;
        }
    }

    public class SecondPageAcceptedMessage : MvxMessage
    {
        public bool IsAccepted;

        public SecondPageAcceptedMessage(object sender, bool isAccepted) : base(sender)
        {
            IsAccepted = isAccepted;
        }
    }

    public class ThirdPageAcceptedMessage : MvxMessage
    {
        public bool IsAccepted;

        public ThirdPageAcceptedMessage(object sender, bool isAccepted) : base(sender)
        {
            IsAccepted = isAccepted;
        }
    }
}
