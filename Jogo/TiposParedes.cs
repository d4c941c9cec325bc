/// <summary>
/// Wall types, as Paredes.getTipo gives them: left strikes break 2 and 4, right strikes
/// 1 and 3, 5 is the doubt wall and 6 the checkpoint, which any strike breaks.
/// </summary>
public enum TiposParedes
{
	normalNeutralWall = 0,
	normalRight = 1,
	normalLeft = 2,
	extraCoinRight = 3,
	extraCoinLeft = 4,
	doubts = 5,
	checkpoint = 6
}
