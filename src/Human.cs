/*
 * Models a person on a map: parameters with separate growth and equipment bonuses, a home and a
 * visit building, and a queue of script commands handled one per Update. A command is an int array
 * whose first element picks a move or a state change. A move steps the pixel position by
 * MOVE_SPEED on each axis until both axes match the target. Dismissal takes the human out of the
 * global humans_ list and unlinks its home, and Map removes animals the same way.
 */
namespace game
{
	// A person on a map: 0 resident/staff, 1 customer, 2 animal.
	public class Human
	{
		public const int CMD_MOVE = 0;
		public const int CMD_STATE = 1;
		public const float MOVE_SPEED = 2f;

		public int type_;
		public int id_;
		public int characterIndex_;
		public string name_;
		public int accessory_;
		public int job_;
		public int jobRank_ = 1;
		public int param0_, param1_, param2_, param3_;
		public int paramSub0_, paramSub1_, paramSub2_, paramSub3_;
		public int salary_;
		public int flag_;
		public int state_;
		public Building home_;
		public Building visit_;
		public Map map_;
		public float x_;
		public float y_;
		public int frame_;
		public java.util.Vector script_ = new java.util.Vector();
		public Equip[] equip_;
		public int soubi_kaihtasu_id_ = -1;
		public int[][] soubi_zairyou_ = new int[0][];

		public Human(int type, int charaId)
		{
			main.AppData apdat = main.AppData.GetInstance();
			type_ = type;
			characterIndex_ = charaId;
			data.Character chara = GetCharacter();
			name_ = chara != null ? chara.GetName() : "";
			// Only type 0 gets a fresh id and base params of 1 plus Random(10); other types keep
			// 0.
			if (type == 0) {
				id_ = apdat.NextHumanId();
				param0_ = 1 + main.AppData.Random(10);
				param1_ = 1 + main.AppData.Random(10);
				param2_ = 1 + main.AppData.Random(10);
				param3_ = 1 + main.AppData.Random(10);
			}
			// The slot count is one more than the highest equipment type_, so every type has its
			// own index; with no equipment data, equip_ is empty.
			int slots = 0;
			for (int i = 0; i < apdat.equipData_.Length; ++i) {
				if (apdat.equipData_[i] != null) {
					slots = System.Math.Max(slots, apdat.equipData_[i].type_ + 1);
				}
			}
			equip_ = new Equip[slots];
		}

		public data.Character GetCharacter()
		{
			return main.AppData.GetInstance().characters_[characterIndex_];
		}

		public data.JobData GetJobData()
		{
			return main.AppData.GetInstance().jobData_[job_];
		}

		public string GetName()
		{
			return name_;
		}

		// Own param plus its growth; withBonus adds the equipment.
		public int GetParam(int i, bool withBonus)
		{
			// i must be 0 to 3. With param1_ 5 and paramSub1_ 2 the result is 7, or 10 when
			// withBonus and one item adds 3.
			int[] own = { param0_ + paramSub0_, param1_ + paramSub1_, param2_ + paramSub2_, param3_ + paramSub3_ };
			int value = own[i];
			for (int j = 0; withBonus && j < equip_.Length; ++j) {
				if (equip_[j] != null) {
					value += equip_[j].GetParam(i);
				}
			}
			return value;
		}

		public void AddParam(int i, int v)
		{
			// Growth goes into the paramSub fields and leaves the rolled base alone; any i above 2
			// lands on paramSub3_.
			if (i == 0) {
				paramSub0_ += v;
			} else if (i == 1) {
				paramSub1_ += v;
			} else if (i == 2) {
				paramSub2_ += v;
			} else {
				paramSub3_ += v;
			}
		}

		public int GetClothBody()
		{
			return characterIndex_;
		}

		public int GetClothAccessory1()
		{
			return accessory_;
		}

		public void Draw(bririlin.unity.ui.Graphics g, float x, float y, int anim, int frame, int[] opt)
		{
			Draw(g, x, y, anim, frame, 0, opt);
		}

		public void Draw(bririlin.unity.ui.Graphics g, float x, float y, int anim, int frame, int frame2, int[] opt)
		{
			g.DrawString(GetName(), x, y, bririlin.unity.ui.Graphics.HCENTER | bririlin.unity.ui.Graphics.BOTTOM);
		}

		public void DrawHuman(bririlin.unity.ui.Graphics g, float x, float y, int anim, int frame)
		{
			Draw(g, x, y, anim, frame, 0, null);
		}

		public void DrawHuman(bririlin.unity.ui.Graphics g, float x, float y, int anim, int frame, int frame2)
		{
			Draw(g, x, y, anim, frame, frame2, null);
		}

		public void ChangeState(int s)
		{
			state_ = s;
		}

		public void AddCommandMove(int x, int y, int z)
		{
			script_.AddElement(new int[] { CMD_MOVE, x, y, z });
		}

		public void AddCommandState(int s)
		{
			script_.AddElement(new int[] { CMD_STATE, s });
		}

		// Drops the commands waiting behind the running one.
		public void ClearQueue()
		{
			// Element 0 stays because Update may be partway through it.
			while (script_.Size() > 1) {
				script_.RemoveElementAt(1);
			}
		}

		public void ClearVisit()
		{
			visit_ = null;
		}

		public void ClearScript()
		{
			script_.RemoveAllElements();
		}

		// One frame: runs the first script command (a move steps toward its point).
		public void Update()
		{
			// The modulo stops frame_ from turning negative: it goes back to 0 when it would reach
			// int.MaxValue.
			frame_ = (frame_ + 1) % int.MaxValue;
			if (script_.Size() == 0) {
				return;
			}
			int[] cmd = (int[])script_.ElementAt(0);
			// A state command ends in one frame. A move stays at the head until its point is
			// reached, so later commands wait.
			if (cmd[0] == CMD_STATE) {
				ChangeState(cmd[1]);
				script_.RemoveElementAt(0);
				return;
			}
			x_ = Step(x_, cmd[1]);
			y_ = Step(y_, cmd[2]);
			if (x_ == cmd[1] && y_ == cmd[2]) {
				script_.RemoveElementAt(0);
			}
		}

		static float Step(float from, float to)
		{
			// Snapping to the target within one step makes the position match exactly, so the move
			// can finish. From 5 to 6 this returns 6; from 5 to 10 it returns 7.
			if (System.Math.Abs(to - from) <= MOVE_SPEED) {
				return to;
			}
			return from + (to > from ? MOVE_SPEED : -MOVE_SPEED);
		}

		// Enters the map at cell (x, y) and walks home.
		public void Appear(int x, int y)
		{
			// Converts the cell to pixels (cell 3 becomes 48). Clearing the script drops pending
			// commands before the walk home is queued.
			x_ = x * Map.CHIP_W;
			y_ = y * Map.CHIP_W;
			ChangeState(0);
			ClearScript();
			if (home_ != null) {
				AddCommandMove(home_.xi_ * Map.CHIP_W, home_.yi_ * Map.CHIP_W, 0);
			}
		}

		// Leaves the town and frees the house.
		public void Dismissal()
		{
			main.AppData apdat = main.AppData.GetInstance();
			apdat.humans_.RemoveElement(this);
			if (home_ != null) {
				home_.resident_ = null;
				home_ = null;
			}
			// A pending rankup that points at this human is dropped along with it.
			if (apdat.rankup_ != null && apdat.rankup_.human_ == this) {
				apdat.rankup_ = null;
			}
			ClearScript();
			ClearVisit();
		}

		public void ToRankup()
		{
			main.AppData.GetInstance().rankup_ = new Rankup(this);
		}

		public void ToSoubiKaihtasu(int equipDataId, int[][] extraMaterials)
		{
			soubi_kaihtasu_id_ = equipDataId;
			soubi_zairyou_ = new int[extraMaterials.Length][];
			for (int i = 0; i < extraMaterials.Length; ++i) {
				// Each row is cloned, so later edits to the caller's arrays leave the stored
				// materials unchanged.
				soubi_zairyou_[i] = (int[])extraMaterials[i].Clone();
			}
		}
	}
}
