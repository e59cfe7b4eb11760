// Stand-in for the ACL UI framework's ACL.UI.Manager, which no registry serves: the application
// and its session, hosted as plain text. Run prints the CSS rules and the session's page, with
// a number before each node that takes a click or input; each line of standard input is "N"
// (click node N), "shift N" (click it holding Shift) or "N=value" (give input N the value), and
// the page is printed again after it. The end of input ends the run.
using System;
using System.Collections.Generic;
using ACL.CSS;
using ACL.UI.React;

namespace ACL.UI.Manager
{
    public class SessionStartupInfo
    {
    }

    public interface ISimpleSession
    {
        VNode Render();
    }

    public abstract class Session<T> : ISimpleSession where T : Session<T>
    {
        protected Session(SessionStartupInfo info)
        {
        }

        protected abstract VNode Render();

        VNode ISimpleSession.Render() => Render();
    }

    public abstract class Application<T> where T : Application<T>
    {
        protected readonly string[] Args;

        protected Application(string[] args)
        {
            Args = args;
        }

        /// <summary>
        /// Called first by Run; false stops the run.
        /// </summary>
        public virtual bool OnRun() => true;

        public abstract ISimpleSession CreateSession(SessionStartupInfo info);

        public abstract Rule[] GetCSSRules(string path);

        public void Run()
        {
            if (!OnRun()) return;
            foreach (Rule rule in GetCSSRules("/")) Console.WriteLine(rule);
            ISimpleSession session = CreateSession(new SessionStartupInfo());
            List<VNode> targets = Show(session);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                bool shift = line.StartsWith("shift ");
                if (shift) line = line.Substring(6);
                int eq = line.IndexOf('=');
                VNode node = int.TryParse(eq < 0 ? line : line.Substring(0, eq), out int n) && n >= 1 && n <= targets.Count ? targets[n - 1] : null;
                if (node == null)
                    Console.WriteLine("No node " + line);
                else if (eq >= 0)
                    node.Change?.Invoke(line.Substring(eq + 1));
                else if (node.ExtendedClick != null)
                    node.ExtendedClick(new ExtendedClick { Shift = shift });
                else
                    node.Click?.Invoke();
                targets = Show(session);
            }
        }

        private static List<VNode> Show(ISimpleSession session)
        {
            List<VNode> targets = new List<VNode>();
            Print(session.Render(), "", targets);
            return targets;
        }

        private static void Print(VNode node, string indent, List<VNode> targets)
        {
            if (node.Tag == "fragment")
            {
                foreach (VNode child in node.Children) Print(child, indent, targets);
                return;
            }
            string number = "";
            if (node.Click != null || node.ExtendedClick != null || node.Change != null)
            {
                targets.Add(node);
                number = "[" + targets.Count + "] ";
            }
            Console.WriteLine(indent + number + node.Tag + (node.Text == null ? "" : " \"" + node.Text + "\"") + (node.Style == null ? "" : " ." + node.Style.Name));
            foreach (VNode child in node.Children) Print(child, indent + "  ", targets);
        }
    }
}
