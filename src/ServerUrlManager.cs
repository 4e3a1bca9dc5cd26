/// <summary>
/// Pages on the game's web server, all under one base address; it points at this machine unless
/// set otherwise.
/// </summary>
public static class ServerUrlManager {
	public static string BaseUrl = "http://localhost:8080/";

	// 利用規約
	public static string KiyakuUrl {
		get { return BaseUrl + "kiyaku.html"; }
	}

	public static string CopyRightUrl {
		get { return BaseUrl + "copyright.html"; }
	}

	// お問い合わせ
	public static string OtoiawaseUrl {
		get { return BaseUrl + "otoiawase.html"; }
	}
}
