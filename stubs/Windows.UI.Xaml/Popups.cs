// Stand-in for UWP's Windows.UI.Popups, which is not available here: a message dialog shown as
// plain text, answered on standard input by a command's label; an empty line or the end of input
// cancels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Windows.UI.Popups
{
    public class UICommand
    {
        public UICommand(string label)
        {
            Label = label;
        }

        public string Label { get; set; }
        public object Id { get; set; }
    }

    public class MessageDialog
    {
        private readonly string Content;

        public MessageDialog(string content)
        {
            Content = content;
        }

        public IList<UICommand> Commands { get; } = new List<UICommand>();
        public uint DefaultCommandIndex { get; set; }
        public uint CancelCommandIndex { get; set; }

        public Task<UICommand> ShowAsync()
        {
            Console.WriteLine(Content);
            Console.WriteLine(string.Join(" | ", Commands.Select(c => c.Label)));
            while (true)
            {
                string line = Console.ReadLine();
                if (string.IsNullOrEmpty(line)) return Task.FromResult(Commands[(int)CancelCommandIndex]);
                UICommand chosen = Commands.FirstOrDefault(c => c.Label == line);
                if (chosen != null) return Task.FromResult(chosen);
            }
        }
    }
}
