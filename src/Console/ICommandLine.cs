namespace Ixriren.Framework.Console
{
	/// <summary>
	/// Receives the parts of a command line from <see cref="CommandLineParser"/>, in order.
	/// </summary>
	internal interface ICommandLine
	{
		void StartCommandLine();

		void StopCommandLine();

		void AddOption(string name);

		void AddOption(string name, string value);

		void AddParameter(string value);
	}
}
