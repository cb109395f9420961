using System.Linq;
using Xunit;

public class BaseMenuTests
{
	[Fact]
	public void SaveFromTheBaseMenuWritesTheGame()
	{
		string folder = Play.NewFolder();
		string output = Play.RunIn(folder, Play.NEW_GAME.Concat(new[] { "open 2", "ok" }).ToArray());
		Assert.Contains("ゲームセーブ完了", Play.Last(output));
		Assert.True(Play.Data().ExistSaveData());
	}
}
