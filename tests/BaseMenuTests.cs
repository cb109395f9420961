/*
 * Plays scripted commands through Play.Game, then checks the last output and whether save data
 * exists.
 */
using Xunit;

public class BaseMenuTests
{
	[Fact]
	public void SaveFromTheBaseMenuWritesTheGame()
	{
		string output = Play.Game("open 2", "ok");
		Assert.Contains("ゲームセーブ完了", Play.Last(output));
		Assert.True(Play.Data().ExistSaveData());
	}

	[Fact]
	public void ATapOnThePhotoRowIsNotTakenAsTheHighlightedEntry()
	{
		// Unlike "ok", this tap must leave SubForm(2) open and save nothing.
		string output = Play.Game("open 2", "touch 120 100");
		Assert.Contains("forms: GameForm SubForm(2)\n", Play.Last(output));
		Assert.False(Play.Data().ExistSaveData());
	}
}
