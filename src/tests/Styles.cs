/*
 * Declares style handles with their CSS rule definitions, registered and collected through
 * StylesBase.
 */
namespace tests;

using ACL.CSS;
using ACL.UI.React;
using System.Linq;
using static ACL.CSS.DOM;
using static ACL.UI.React.DOM;

class Styles : StylesBase<Styles> {

	public static Style 
		HelloWorld, 
		Container, 
		Entry, 
		TheInput;

	/// <summary>
	/// Entry and TheInput both get a one-second transition, matching the animated entries and input
	/// that Session renders.
	/// </summary>
	private Rule[] Rules => 
		RuleSet(
			Def(Container,
				BackgroundColor("yellow"),
				Width("3rem"),
				Height("3rem")
			),
			Def(HelloWorld,
				BackgroundColor("orange"),
				Color("white")
			),
			Def(Entry,
				Width("2rem"),
				Height("2rem"),
				BorderRadius("50%"),
				BackgroundColor("green"),
				Color("white"),
				Padding("0.2rem"),
				MarginBottom("0.2rem"),
				Transition("all 1s")
			),
 			Def(TheInput,
				Transition("all 1s")
			)
		);
}

public class StylesBase<T>
{
	/// <summary>
	/// Runs once for each closed StylesBase&lt;T&gt;, before its first use, registering
	/// DefaultStyles, then Styles, then T.
	/// </summary>
	static StylesBase()
	{
		RegisterStyles<DefaultStyles>();
		RegisterStyles<Styles>();
		RegisterStyles<T>();
	}

	/// <summary>
	/// Rules come out in order: defaults first, then Styles, then this instance's own type.
	/// </summary>
	public Rule[] GetRules() => 
		((new DefaultStyles()).GetRulesOfType().Concat(new Styles().GetRulesOfType()))
		.Concat(this.GetRulesOfType()).ToArray();
}
