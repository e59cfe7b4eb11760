namespace tests;

using static ACL.UI.React.DOM;

using ACL.UI.Manager;
using ACL.UI.React;
using static ACL.UI.React.NodeAnimation;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

class Session : Session<Session>
{
	// We use this key to keep track of the state object related
	// to our session, between re-renders of the DOM.
	private static readonly object InputKey = new();

	// This anchor will define a rectangle on the screen that
	// will be used as the base for the animation of the 
	// input control.
	// We need it to make the control appear and disapear from 
	// the center of the screen instead of a corner (default).
	private static readonly object AnchorKey = new();
	private static readonly Anchor AnimationAnchor = new() { RefPoint = AnchorKey };
	private static readonly NodeAnimation Animated = new() { Mode = NodeAnimation.Modes.Transition, Enter = AnimationAnchor, Leave = AnimationAnchor };

	public Session(SessionStartupInfo info) : base(info)
	{ }

	private string _TheText;
	private int Counter = 0;
	private readonly List<string> Entries = [];

	private void Click(int id)
	{
		Debug.WriteLine($"click {id}");

		// Only id 3 removes; any other id, including 1 and 2, appends a new entry.
		if (id == 3) RemoveEntry(); else AddEntry();
	}

	private void RemoveEntry() {
		var n = Entries.Count;
		// Removing from an empty list is skipped, so extra removals do nothing.
		if (n > 0) Entries.RemoveAt(n - 1);
	}

	private void AddEntry() {
		// Counter only grows, so removed numbers are never reused and each entry text stays unique
		// as its key.
		Entries.Add((++Counter).ToString());
	}

	public string TheText {
		get => _TheText;
		set {
			_TheText = value; 
			Debug.WriteLine("text:" + _TheText);

			// Every edit changes the list: a value ending in "x" drops the last entry, anything
			// else adds one.
			if (_TheText.EndsWith("x")) RemoveEntry(); else AddEntry();
		}
	}

	protected override VNode Render()
	{
		return Div(
			Text("hello world!").WithKey(AnchorKey),
			Text("click1", () => Click(1)).WithExtendedClick(k => { if (k.Shift) Click(1); else Click(2); }),
			Div(
				Fragment(Entries.Select(
					t => Text(t, Styles.Entry, () => Entries.Remove(t))
 						.WithKey(t)
 						.WithAnimation(Animated)
				)),
				Input(TheText, v => TheText = v, Styles.TheInput)
					.WithInputMode(InputMode.Text)
					.WithKey(InputKey) // ensure instance of input control isn't being reused as we animate it
 					.WithAnimation(Animated)
			),
			Text("click2", () => Click(2)),
			Text("click3", () => Click(3)));
	}
}
