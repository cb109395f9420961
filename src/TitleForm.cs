namespace form {

// The title: on OK it runs the new-game flow (save choice 63, carry-over, player setup 85), then the game form.
public class TitleForm : MyFormBase
{
	main.AppData apdat_;
	bririlin.unity.ui.Canvas canvas_;
	// The child form opened last; read back when it has closed.
	SubForm child_;
	// The carry-over options chosen in TYPE_HIKITSUGI, applied after the new game is made; null = none.
	int[] carryOver_;

	public TitleForm()
	{
		id_ = 2;
	}

	public override bool Init()
	{
		base.Init();
		apdat_ = main.AppData.GetInstance();
		canvas_ = bririlin.unity.ui.Canvas.GetInstance();
		SetSoftLabel(-1, -1);
		return true;
	}

	bool Open(int type)
	{
		child_ = new SubForm(type);
		return Push(child_);
	}

	public override bool Update()
	{
		if (child_ != null) {
			SubForm child = child_;
			child_ = null;
			return OnChildClosed(child);
		}
		if (canvas_.CheckKeyPulse(1048576)) {
			if (apdat_.ExistSaveData()) {
				return Open(63);
			}
			return StartNewGame();
		}
		return true;
	}

	// A new game: first the carry-over choice when carry-over data exists, then the player setup.
	bool StartNewGame()
	{
		carryOver_ = null;
		if (apdat_.sysSave_.bins[4].Length > 0) {
			return Open(SubForm.TYPE_HIKITSUGI);
		}
		return Open(85);
	}

	bool OnChildClosed(SubForm child)
	{
		if (child.type_ == 63) {
			if (child.result_ == 0) {
				apdat_.LoadGame(0);
				return FormManager.GetInstance().ChangeCurrentForm(apdat_.frmGame_, false);
			}
			if (child.result_ == 1 || child.result_ == 2) {
				// 2 (データを消してはじめから) deletes the save first; 1 leaves it to be overwritten.
				if (child.result_ == 2) {
					apdat_.DeleteSaveData();
				}
				return StartNewGame();
			}
		} else if (child.type_ == SubForm.TYPE_HIKITSUGI) {
			// result_ 0 takes the chosen options, another button goes on without them, -1 cancels.
			if (child.result_ == 0) {
				carryOver_ = child.list2_;
			}
			if (child.result_ != -1) {
				return Open(85);
			}
		} else if (child.type_ == 85 && child.result_ == 0) {
			apdat_.NewGame(child.human_, child.text2_);
			if (carryOver_ != null) {
				apdat_.ApplyCarryOver(carryOver_);
			}
			return FormManager.GetInstance().ChangeCurrentForm(apdat_.frmGame_, false);
		}
		return true;
	}

	public override void Draw(bririlin.unity.ui.Graphics g)
	{
		g.DrawString(LT("OKボタンでスタート"), 60f, 240f, bririlin.unity.ui.Graphics.LEFT);
	}
}
}
