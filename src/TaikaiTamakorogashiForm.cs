namespace form {

// Stands in for the ball-rolling mini-game, which these files lack: the tug-of-war stand-in with its own title.
public class TaikaiTamakorogashiForm : TaikaiTsunahikiForm
{
	public TaikaiTamakorogashiForm()
	{
		title_ = LT("玉ころがし大会");
	}
}
}
