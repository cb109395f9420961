namespace form {

// The tug-of-war tournament form (and, with their titles, the other two): shows the tournament; soft label 3 returns.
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
		return true;
	}

	public override void Draw(bririlin.unity.ui.Graphics g)
	{
		g.DrawString(title_, 8f, 40f, bririlin.unity.ui.Graphics.LEFT);
		g.DrawString(data_.name_, 8f, 60f, bririlin.unity.ui.Graphics.LEFT);
	}
}
}
