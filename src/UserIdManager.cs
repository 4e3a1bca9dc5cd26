/// <summary>
/// The user's numeric id as text, set by DataBaseV2.CheckUserMaster.
/// </summary>
public static class UserIdManager {
	public static string user_id;
}
