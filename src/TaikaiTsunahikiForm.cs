namespace form {
using System;

// The tug-of-war tournament form: shows the tournament; soft label 3 returns.
public class TaikaiTsunahikiForm : MyFormBase
{
	public data.TaikaiData data_;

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
		g.DrawString(LT("綱引き大会"), 8f, 40f, bririlin.unity.ui.Graphics.LEFT);
		g.DrawString(data_.name_, 8f, 60f, bririlin.unity.ui.Graphics.LEFT);
	}
}
}
