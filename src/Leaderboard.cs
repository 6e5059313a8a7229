/// <summary>
/// Names four leaderboards and forwards showing, score submission and score lookup to
/// UM_GameServiceManager using each instance's Id; Init connects the service.
/// </summary>
public class Leaderboard 
{
	public readonly string Id;
	
	/// <summary>
	/// The constructor is private, so the four static fields are the only instances.
	/// </summary>
	private Leaderboard(string id)
	{
		Id = id;
	}

	public static readonly Leaderboard casual = new Leaderboard("casual");
	public static readonly Leaderboard normal = new Leaderboard("normal");
	public static readonly Leaderboard hard = new Leaderboard("hard");
	public static readonly Leaderboard badass = new Leaderboard("badass");
	
	
	public static void Init()
	{
		SA_Singleton<UM_GameServiceManager>.instance.Connect();
	}
	
	public static void ShowAllUI()
	{
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardsUI();
	}
	
	public void ShowUI()
	{
		SA_Singleton<UM_GameServiceManager>.instance.ShowLeaderBoardUI(Id);
	}
	
	public void SubmitScore(long score)
	{
		SA_Singleton<UM_GameServiceManager>.instance.SubmitScore(Id, score);
	}
	
	public long GetScore()
	{
		return SA_Singleton<UM_GameServiceManager>.instance.GetCurrentPlayerScore(Id);
	}	
	
		
	public static void SubmitScoreForDifficulty(int difficulty, long score)
	{
		// Difficulty 1 to 4 maps to casual, normal, hard and badass, and any other value submits
		// nothing.
		switch (difficulty)
		{
		case 1:
			casual.SubmitScore(score);
			break;
			
		case 2:
			normal.SubmitScore(score);
			break;
			
		case 3:
			hard.SubmitScore(score);
			break;
			
		case 4:
			badass.SubmitScore(score);
			break;
		}
	}
}
