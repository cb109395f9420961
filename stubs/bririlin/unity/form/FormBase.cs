// Stands in for the framework's form base class.
namespace bririlin.unity.form
{
	public class FormBase
	{
		protected int id_;

		public FormBase()
		{
		}

		public int GetId()
		{
			return id_;
		}

		public virtual bool Init()
		{
			return true;
		}

		public virtual bool Update()
		{
			return true;
		}

		public virtual void Draw(bririlin.unity.ui.Graphics g)
		{
		}

		public virtual void Terminate()
		{
		}
	}
}
