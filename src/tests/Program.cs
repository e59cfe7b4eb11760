/*
 * Entry point: builds the Application from command-line arguments and runs it.
 */
namespace tests;

class Program
{
	static void Main(string[] args)
	{
		new Application(args).Run();
	}
}
