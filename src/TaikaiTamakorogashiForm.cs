namespace form {
using System;

// The ball-rolling tournament form: shows the tournament; soft label 3 returns.
public class TaikaiTamakorogashiForm : MyFormBase
{
	public data.TaikaiData data_;

	public TaikaiTamakorogashiForm()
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
		g.DrawString(LT("玉ころがし大会"), 8f, 40f, bririlin.unity.ui.Graphics.LEFT);
		g.DrawString(data_.name_, 8f, 60f, bririlin.unity.ui.Graphics.LEFT);
	}
}
}
