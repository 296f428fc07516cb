/*
 * Unit checks of static helpers on Commands: mask-to-prefix conversion, the parent-mode chain and
 * the password strength rule.
 */
using Xunit;

public class CommandsTests
{
	[Fact]
	public void SubToSlashCountsContiguousMaskBitsAndRefusesOthers()
	{
		Assert.Equal(24, Commands.SubToSlash("255.255.255.0"));
		Assert.Equal(0, Commands.SubToSlash("0.0.0.0"));
		Assert.Equal(-1, Commands.SubToSlash("255.0.255.0"));
	}

	[Fact]
	public void EveryModeChainEndsAtModeInvalid()
	{
		Assert.Equal("global", Commands.getPreviousMode("ethernet"));
		Assert.Equal("exec", Commands.getPreviousMode("global"));
		Assert.Equal(Commands.ModeInvalid, Commands.getPreviousMode("exec"));
		Assert.Equal(Commands.ModeInvalid, Commands.getPreviousMode("setup"));
	}

	[Fact]
	public void SecurityCheckWantsLengthThreeClassesAndNoTripleRepeat()
	{
		Lab.Start();
		Assert.True(Commands.SecurityCheck("Norvetro1"));
		Assert.False(Commands.SecurityCheck("Nor1"));
		Assert.False(Commands.SecurityCheck("norvetro"));
		Assert.False(Commands.SecurityCheck("norvetro12"));
		Assert.False(Commands.SecurityCheck("Norvvvetro1"));
	}
}
