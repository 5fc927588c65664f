/// <summary>
/// Holds three level strings; ResetData clears all three to null.
/// </summary>
public class MyData {

	public string targetMoves;
	public string tileData;
	public string targetLevel;

	public MyData ()
	{

	}

	public void ResetData ()
	{
		targetMoves = null;
		tileData = null;
		targetLevel = null;

	}
}
