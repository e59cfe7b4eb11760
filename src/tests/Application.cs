/*
 * Application subclass that gives each session startup a new Session and always returns the Styles
 * rules, whatever CSS path is asked for.
 */
namespace tests;

using static ACL.CSS.DOM;

using ACL.CSS;
using ACL.UI.Manager;
using System.Diagnostics;

class Application(string[] args) : Application<Application>(args)
{
	public void X() 
	{
		Debug.WriteLine("Hot Reload!! -jabba!");
	}

	public override ISimpleSession CreateSession(SessionStartupInfo info) =>
		new Session(info);

	public override Rule[] GetCSSRules(string path) => new Styles().GetRules();
	
	public override bool OnRun() {
		return base.OnRun();
	}
}
