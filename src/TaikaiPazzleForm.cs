namespace form {

// Stands in for the puzzle mini-game, which these files lack: the tug-of-war stand-in with its own title.
public class TaikaiPazzleForm : TaikaiTsunahikiForm
{
	public TaikaiPazzleForm()
	{
		title_ = LT("パズル大会");
	}
}
}
