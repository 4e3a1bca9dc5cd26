using UnityEngine;
using System.Collections;
using System.IO;
using Microsoft.Data.Sqlite;

/// <summary>
/// Save data in an SQLite file under Application.persistentDataPath: the twenty stages, the
/// play counts, the sound option and the user record. The schema is made on first use.
/// </summary>
public class DataBaseV2 {
	private const int STAGE_COUNT = 20;
	private const int USER_ID_MAX = 999999999;

	private string path;

	public DataBaseV2 () {
		path = Path.Combine (Application.persistentDataPath, "save.db");
		if (File.Exists (path)) {
			return;
		}
		Directory.CreateDirectory (Application.persistentDataPath);
		Query ("CREATE TABLE stage (id INTEGER PRIMARY KEY, name TEXT, bolt INTEGER, lock INTEGER);" +
			"CREATE TABLE status (death INTEGER, clear INTEGER, game_clear INTEGER, sound INTEGER);" +
			"CREATE TABLE user_master (user_id INTEGER);" +
			"INSERT INTO status VALUES (0, 0, 0, 1);");
		// ステージ1だけロック解除
		for (int i = 1; i <= STAGE_COUNT; ++i) {
			Query ("INSERT INTO stage VALUES (@p0, @p1, 0, @p2)", i, "stage_" + i, i == 1 ? 0 : 1);
		}
	}

	/**
	 * SQLを実行し、最初の行を返す (行がなければ null)
	 */
	private object[] Query (string sql, params object[] values) {
		using (SqliteConnection connection = new SqliteConnection ("Data Source=" + path)) {
			connection.Open ();
			SqliteCommand command = connection.CreateCommand ();
			command.CommandText = sql;
			for (int i = 0; i < values.Length; ++i) {
				command.Parameters.AddWithValue ("@p" + i, values[i]);
			}
			using (SqliteDataReader reader = command.ExecuteReader ()) {
				if (!reader.Read ()) {
					return null;
				}
				object[] row = new object[reader.FieldCount];
				reader.GetValues (row);
				return row;
			}
		}
	}

	private int QueryInt (string sql, params object[] values) {
		return System.Convert.ToInt32 (Query (sql, values)[0]);
	}

	public Stage GetStage (string column, string value) {
		object[] row = Query ("SELECT id, name, bolt, lock FROM stage WHERE \"" + column.Replace ("\"", "\"\"") + "\" = @p0", value);
		Stage stage = new Stage ();
		stage.Id = System.Convert.ToInt32 (row[0]);
		stage.Name = (string)row[1];
		stage.Bolt = System.Convert.ToInt32 (row[2]);
		stage.Lock = System.Convert.ToInt32 (row[3]);
		return stage;
	}

	public void UpdateStage (Stage stage) {
		Query ("UPDATE stage SET bolt = @p0, lock = @p1 WHERE id = @p2", stage.Bolt, stage.Lock, stage.Id);
	}

	public int GetAllBoltCount () {
		return QueryInt ("SELECT SUM(bolt) FROM stage");
	}

	public void IncDeath () {
		Query ("UPDATE status SET death = death + 1");
	}

	public int GetDeathCount () {
		return QueryInt ("SELECT death FROM status");
	}

	public void IncClear () {
		Query ("UPDATE status SET clear = clear + 1");
	}

	public int GetClearCount () {
		return QueryInt ("SELECT clear FROM status");
	}

	public bool IsGameClear () {
		return QueryInt ("SELECT game_clear FROM status") == 1;
	}

	public void GameClear () {
		Query ("UPDATE status SET game_clear = 1");
	}

	// 1:音あり 0:音なし
	public int GetSound () {
		return QueryInt ("SELECT sound FROM status");
	}

	public void SetSound (bool on) {
		Query ("UPDATE status SET sound = @p0", on ? 1 : 0);
	}

	/**
	 * ユーザー情報がなければ作成し、UserIdManager にユーザーIDを設定する
	 */
	public IEnumerator CheckUserMaster () {
		object[] row = Query ("SELECT user_id FROM user_master");
		if (row == null) {
			int newId = new System.Random ().Next (1, USER_ID_MAX + 1);
			Query ("INSERT INTO user_master VALUES (@p0)", newId);
			row = new object[] { newId };
		}
		UserIdManager.user_id = row[0].ToString ();
		yield break;
	}
}
