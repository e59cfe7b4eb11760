// Stand-in for the ACL UI framework's ACL.UI.React, which no registry serves: the virtual DOM
// that a session renders. Keys, animations and input modes are taken and kept; the text host
// does not animate. Only what the program in src/tests calls.
using System;
using System.Collections.Generic;
using System.Linq;
using ACL.CSS;

namespace ACL.UI.React
{
    public enum InputMode { Text }

    public class Anchor
    {
        public object RefPoint { get; set; }
    }

    public class NodeAnimation
    {
        public enum Modes { Transition }

        public Modes Mode { get; set; }
        public Anchor Enter { get; set; }
        public Anchor Leave { get; set; }
    }

    public class ExtendedClick
    {
        public bool Shift { get; set; }
    }

    public class VNode
    {
        internal string Tag;
        internal string Text;
        internal Style Style;
        internal VNode[] Children = new VNode[0];
        internal Action Click;
        internal Action<ExtendedClick> ExtendedClick;
        internal Action<string> Change;
        internal object Key;
        internal NodeAnimation Animation;
        internal InputMode InputMode;

        public VNode WithKey(object key)
        {
            Key = key;
            return this;
        }

        public VNode WithAnimation(NodeAnimation animation)
        {
            Animation = animation;
            return this;
        }

        /// <summary>
        /// A click on the node calls this handler, with whether Shift was held, instead of its
        /// plain click handler.
        /// </summary>
        public VNode WithExtendedClick(Action<ExtendedClick> handler)
        {
            ExtendedClick = handler;
            return this;
        }

        public VNode WithInputMode(InputMode mode)
        {
            InputMode = mode;
            return this;
        }
    }

    public static class DOM
    {
        public static VNode Div(params VNode[] children) => new VNode { Tag = "div", Children = children };
        public static VNode Fragment(IEnumerable<VNode> children) => new VNode { Tag = "fragment", Children = children.ToArray() };
        public static VNode Text(string text) => new VNode { Tag = "text", Text = text };
        public static VNode Text(string text, Action click) => new VNode { Tag = "text", Text = text, Click = click };
        public static VNode Text(string text, Style style, Action click) => new VNode { Tag = "text", Text = text, Style = style, Click = click };
        public static VNode Input(string value, Action<string> change, Style style) => new VNode { Tag = "input", Text = value ?? "", Change = change, Style = style };
    }
}
