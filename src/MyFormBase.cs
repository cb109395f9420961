namespace form {

// The game's form base: push/pop, soft labels, texts, setting slots and the decoding of touch values.
public class MyFormBase : bririlin.unity.form.FormBase
{
	// Touch commands (value >> 16); the low 16 bits carry the parameter.
	public const int TOUCH_SELECT_DECIDE = 2;	// 131072|n: select_ = n, SELECT on release
	public const int TOUCH_SETTING = 7;	// Tv(slot, value)
	public const int TOUCH_SELECT = 8;	// 524288|n: select_ = n only
	// Setting slots live in sysSave_.ints from this index on, stored as value + 2 (0 = unset).
	public const int TOUCH_VALUE_BASE = 100;

	protected surface.GameView view_ = surface.GameView.GetInstance();
	protected surface.GameView app_ = surface.GameView.GetInstance();
	internal int select_;
	internal int select2_;
	int[] softLabels_;

	public override bool Update()
	{
		surface.GameView v = surface.GameView.GetInstance();
		int down = v.GetTouchDown();
		if (down != -1) {
			DecodeTouch(down);
			DecodeTouch(v.GetTouchExtend());
		}
		return base.Update();
	}

	protected virtual void DecodeTouch(int value)
	{
		int cmd = value >> 16;
		int n = value & 0xFFFF;
		if (cmd == TOUCH_SELECT_DECIDE) {
			select_ = n;
			if (n >= 100) {
				select2_ = n;
			}
		} else if (cmd == TOUCH_SELECT) {
			select_ = n;
		} else if (cmd == TOUCH_SETTING) {
			SetTouchValue(n >> 8, (n & 0xFF) - 1);
		}
	}

	public bool Push(bririlin.unity.form.FormBase f)
	{
		return FormManager.GetInstance().Push(f);
	}

	// A plain message: the one-button message dialog.
	public bool Push(string message)
	{
		return Push(SubForm.MakeDialog(message));
	}

	public bool Pop()
	{
		return FormManager.GetInstance().Remove(this);
	}

	public bool Active()
	{
		return FormManager.GetInstance().GetTopForm() == this;
	}

	public void SetSoftLabel(int left, int right)
	{
		softLabels_ = new int[] { left, right };
		bririlin.unity.ui.Canvas.GetInstance().SetSoftLabels(left, right);
	}

	// Shows this form's soft labels again when the form above it closes.
	public void RestoreSoftLabel()
	{
		if (softLabels_ != null) {
			SetSoftLabel(softLabels_[0], softLabels_[1]);
		}
	}

	public void SetSoftLabel(int left, int right, object leftArg, object rightArg)
	{
		SetSoftLabel(left, right);
	}

	public static string LT(string text)
	{
		return system.BririlinText.LT(text);
	}

	// fmt's <0>, <1> ... are filled from the tab-joined args.
	public static string LT(string fmt, string args)
	{
		return bririlin.unity.util.StringUtil.Replace(system.BririlinText.LT(fmt), args);
	}

	public static string LT(string fmt, long value)
	{
		return LT(fmt, value.ToString());
	}

	// Font spec "size,style,offset" as Graphics takes it.
	public static string LF(string spec)
	{
		return spec;
	}

	public static bool Jp()
	{
		return bririlin.unity.ui.Language.Japanese();
	}

	public static bool En()
	{
		return bririlin.unity.ui.Language.English();
	}

	public int GetTouchValue(int id)
	{
		return GetTouchValue(id, 0);
	}

	public int GetTouchValue(int id, int def)
	{
		int v = main.AppData.GetInstance().sysSave_.ints[TOUCH_VALUE_BASE + id];
		return v == 0 ? def : v - 2;
	}

	public void SetTouchValue(int id, int value)
	{
		main.AppData.GetInstance().sysSave_.ints[TOUCH_VALUE_BASE + id] = value + 2;
	}

	// The touch value that stores value (-1..254) in slot id (< 256) when tapped.
	public static int Tv(int id, int value)
	{
		return TOUCH_SETTING << 16 | id << 8 | (value + 1);
	}
}

}
