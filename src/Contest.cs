namespace game
{
	// A running contest: the judges vote each judged param of the area around (xi_, yi_): each of the num_
	// judges gives weight votes per param point (the opponents get up to 40 votes a judge, SubForm TYPE_CONTEST_RESULT).
	public class Contest
	{
		public data.ContestData data_;
		public int xi_;
		public int yi_;
		public int point_;
		public int[] shinsaTensuu_ = new int[4];

		public Contest(data.ContestData data, int xi, int yi)
		{
			data_ = data;
			xi_ = xi;
			yi_ = yi;
			main.AppData apdat = main.AppData.GetInstance();
			Map town = apdat.scene_.GetTownMap();
			int x = xi;
			int y = yi;
			int radius = (data.range_ - 1) / 2;
			if (data.range_ == -1) {
				x = 0;
				y = 0;
				radius = 99;
			}
			for (int i = 0; i < shinsaTensuu_.Length; ++i) {
				if (data.GetShinsaParam(i) <= 0 || !data.IsHatake() && i < 2) {
					continue;
				}
				int value = data.IsHatake() ? apdat.GetAroundHatakeParam(i, town, x, y, radius, data) : apdat.GetAroundBuildingParam(i, town, x, y, radius);
				shinsaTensuu_[i] = value * data.GetShinsaParam(i) * data.num_;
				point_ += shinsaTensuu_[i];
			}
		}
	}
}
