using Xunit;

public class StartTests
{
	[Fact]
	public void DefaultLabStartsInSetupAndNoReachesTheUserPrompt()
	{
		Lab.Start();
		Assert.Equal("setup", Console.Mode);
		Assert.Equal("Would you like to enter the basic configuration dialog (yes/no): ", Console.Prompt());

		Lab.Type("no");

		Assert.Equal("user", Console.Mode);
		Assert.Equal("Router>", Console.Prompt());
	}

	[Fact]
	public void UnknownCommandIsRefusedWithTheMarkerUnderIt()
	{
		Lab.Start();
		Lab.Type("no");

		string output = Lab.Type("frobnicate");

		Assert.Equal("Router>frobnicate\n       ^\n% Invalid input detected at '^' marker.\n", output);
		Assert.Equal("user", Console.Mode);
	}
}
