// Stand-in for the far side of the SIP network on this host (stubs/Drataza's SipNetwork): the user
// plays the entry-phone or the other party of a call. `call <from>` and `message <from> <text>` reach
// the registered SIP engine as an incoming call or message; `answer` and `hangup` are the far side
// answering the outgoing call that rings, or hanging up. Once a call came in, each SIP message the
// engine sends (e.g. the door opener's) is printed.
using Drataza;

namespace AndroidHost {
    public sealed partial class Host {
        bool watchingSipMessages;

        [Command ("call <from>")]
        static void Call (Host host, string args)
        {
            if (args.Length == 0)
                throw new CommandException ("call <from>: the caller's SIP id or address");
            if (!host.watchingSipMessages) {
                host.watchingSipMessages = true;
                SipNetwork.MessageSent += m => host.print ($"SIP message sent to {m.ToAddress}: {m.Text}");
            }
            if (!SipNetwork.Call (args))
                throw new CommandException ("call: the SIP engine is not registered");
        }

        [Command ("message <from> <text>")]
        static void Message (Host host, string args)
        {
            var parts = args.Split (' ', 2);
            if (parts.Length < 2)
                throw new CommandException ("message <from> <text>");
            if (!SipNetwork.Message (parts[0], parts[1]))
                throw new CommandException ("message: the SIP engine is not registered");
        }

        [Command ("answer")]
        static void Answer (Host host, string args)
        {
            if (!SipNetwork.Answer ())
                throw new CommandException ("answer: no outgoing call rings");
        }

        [Command ("hangup")]
        static void HangUp (Host host, string args)
        {
            if (!SipNetwork.HangUp ())
                throw new CommandException ("hangup: no call");
        }
    }
}
