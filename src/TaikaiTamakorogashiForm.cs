namespace form {

// The ball-rolling tournament form: the tug-of-war form with its own title.
public class TaikaiTamakorogashiForm : TaikaiTsunahikiForm
{
	public TaikaiTamakorogashiForm()
	{
		title_ = LT("玉ころがし大会");
	}
}
}
