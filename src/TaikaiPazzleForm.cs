namespace form {

// The puzzle tournament form: the tug-of-war form with its own title.
public class TaikaiPazzleForm : TaikaiTsunahikiForm
{
	public TaikaiPazzleForm()
	{
		title_ = LT("パズル大会");
	}
}
}
