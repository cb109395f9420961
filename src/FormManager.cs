namespace form {

// The stack of open forms: index 0 is the current (bottom) form, the last one is on top.
public class FormManager
{
	private static FormManager instance_;
	private java.util.Vector<bririlin.unity.form.FormBase> forms_ = new java.util.Vector<bririlin.unity.form.FormBase>();

	public static FormManager GetInstance()
	{
		if (instance_ == null) {
			instance_ = new FormManager();
		}
		return instance_;
	}

	public bool ChangeCurrentForm(bririlin.unity.form.FormBase f, bool b)
	{
		forms_.RemoveAllElements();
		forms_.AddElement(f);
		return f.Init();
	}

	// The form is put on top before its Init, so forms that Init pushes (events, messages) go above it.
	public bool Push(bririlin.unity.form.FormBase f)
	{
		forms_.AddElement(f);
		return f.Init();
	}

	public bool Pop()
	{
		return Remove(GetTopForm());
	}

	// Removing the top form hands it back to the sub form below in dialog_, where the parent reads its result_.
	public bool Remove(bririlin.unity.form.FormBase f)
	{
		int i = forms_.IndexOf(f);
		if (i < 0) {
			return false;
		}
		bool top = i == forms_.Size() - 1;
		forms_.RemoveElementAt(i);
		f.Terminate();
		if (top && GetTopForm() is MyFormBase) {
			((MyFormBase)GetTopForm()).RestoreSoftLabel();
		}
		SubForm parent = GetTopForm() as SubForm;
		// A talk window (type 0) carries no result, and a parent that waits on a message dialog (type 1) holds it
		// in dialog_ itself (a plain notice must not pass as a "yes"), so neither replaces the dialog the parent waits on.
		if (top && parent != null && f is SubForm && ((SubForm)f).type_ > 1) {
			parent.dialog_ = (SubForm)f;
		}
		return true;
	}

	public bool RemoveAllForms()
	{
		forms_.RemoveAllElements();
		return true;
	}

	public int GetFormsNum()
	{
		return forms_.Size();
	}

	public bririlin.unity.form.FormBase GetForm(int i)
	{
		return forms_.ElementAt(i);
	}

	public bririlin.unity.form.FormBase GetTopForm()
	{
		return forms_.Size() > 0 ? forms_.ElementAt(forms_.Size() - 1) : null;
	}

	public void Update()
	{
		bririlin.unity.form.FormBase f = GetTopForm();
		if (f != null) {
			f.Update();
		}
	}

	public void Draw(bririlin.unity.ui.Graphics g)
	{
		for (int i = 0; i < forms_.Size(); i++) {
			forms_.ElementAt(i).Draw(g);
		}
	}
}

}
