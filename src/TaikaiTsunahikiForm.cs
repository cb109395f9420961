namespace form {

// Stands in for the tug-of-war mini-game, which these files lack (and, with their titles, for the other two):
// it shows the tournament; ok plays it out as won (state 2) and returns to the game, soft label 3 leaves without playing.
public class TaikaiTsunahikiForm : MyFormBase
{
	public data.TaikaiData data_;
	protected string title_ = LT("綱引き大会");

	public TaikaiTsunahikiForm()
	{
		id_ = 4;
	}

	public override bool Init()
	{
		base.Init();
		SetSoftLabel(-1, 3);
		return true;
	}

	public override bool Update()
	{
		if (main.AppData.GetInstance().IsPushSoftLabel(3)) {
			return Pop();
		}
		if (bririlin.unity.ui.Canvas.GetInstance().CheckKeyPulse(1048576)) {
			data_.state_ = 2;
			return Pop();
		}
		return true;
	}

	public override void Draw(bririlin.unity.ui.Graphics g)
	{
		g.DrawString(title_, 8f, 40f, bririlin.unity.ui.Graphics.LEFT);
		g.DrawString(data_.name_, 8f, 60f, bririlin.unity.ui.Graphics.LEFT);
	}
}
}
