using System;
using System.IO;
using Calsaria.Mts.Database;
using Xunit;

namespace Calsaria.Tests
{
	public class DatabaseTests
	{
		private static string NewDatabaseFile()
		{
			string strDirectory = Path.Combine(Path.GetTempPath(), "calsaria_db_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strDirectory);
			return Path.Combine(strDirectory, "calsariaSPEC.sdf");
		}

		private static string Script(params string[] astrCommands)
		{
			return "<calsaria_spec_update>" + string.Concat(astrCommands) + "</calsaria_spec_update>";
		}

		private static string Command(string strCondition, string strConditionSql, string strSql)
		{
			string strConditions = strCondition == null ? "" : "<conditions><" + strCondition + ">" + strConditionSql + "</" + strCondition + "></conditions>";
			return "<database_command>" + strConditions + "<sql_command>" + strSql + "</sql_command></database_command>";
		}

		[Fact]
		public void FirstStartCreatesTheDatabaseAndBringsItToTheCurrentVersion()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			Assert.Equal(2, CDatabase.DatabaseVersion());

			CDatabase db = new CDatabase(NewDatabaseFile());
			Assert.True(db.UpdateDatabase());
			Assert.True(db.OpenConnection());
			Assert.Equal(2, db.GetDatabaseVersion());
			// the figure templates the measurement part offers are in the new file
			Assert.Equal(30, db.GetScalarInt("SELECT COUNT(*) FROM measurement_figures WHERE id_measurement IS NULL AND id_parent_figure IS NULL"));
			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM report_configs WHERE is_built_in = 1"));
			db.Dispose();
		}

		[Fact]
		public void UpdateScriptRunsOrSkipsCommandsByTheirConditions()
		{
			CDatabase db = new CDatabase(NewDatabaseFile());
			Assert.True(db.OpenConnection());
			string strAda = "SELECT id FROM users WHERE last_name = 'Ada'";
			string strScript = Script(
				Command("record_not_exists", strAda, "INSERT INTO users (first_name, last_name) VALUES ('A', 'Ada')"),
				Command("record_not_exists", strAda, "INSERT INTO users (first_name, last_name) VALUES ('B', 'Ada')"),
				Command("record_exists", "SELECT id FROM users WHERE last_name = 'Nobody'", "INSERT INTO users (first_name, last_name) VALUES ('C', 'Skipped')"),
				Command("record_exists", strAda, "UPDATE users SET first_name = 'Lovelace' WHERE last_name = 'Ada'"));

			Assert.True(new CUpdateScriptProcessor(db).ProcessScript(strScript));

			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM users WHERE last_name = 'Ada'"));
			Assert.Equal(0, db.GetScalarInt("SELECT COUNT(*) FROM users WHERE last_name = 'Skipped'"));
			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM users WHERE first_name = 'Lovelace'"));
			db.Dispose();
		}

		[Fact]
		public void AdHocSqlUpdateFileIsRunOnceAndRemoved()
		{
			string strName = "AdHoc" + Guid.NewGuid().ToString("N");
			string strDirectory = Path.GetDirectoryName(NewDatabaseFile());
			string strFile = Path.Combine(strDirectory, "sql_update_ad_hoc.xml");
			string strOther = Path.Combine(strDirectory, "notes.xml");
			string strScript = Script(Command(null, null, "INSERT INTO users (first_name, last_name) VALUES ('X', '" + strName + "')"));
			File.WriteAllText(strFile, strScript);
			File.WriteAllText(strOther, strScript);

			CAdHocFileProcessor objProcessor = new CAdHocFileProcessor();
			objProcessor.ProcessFile(strFile);
			objProcessor.ProcessFile(strOther);

			Assert.False(File.Exists(strFile));
			// a file not named sql_update* is neither run nor removed
			Assert.True(File.Exists(strOther));
			CDatabase db = new CDatabase();
			Assert.True(db.OpenConnection());
			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM users WHERE last_name = '" + strName + "'"));
			db.Dispose();
		}

		[Fact]
		public void InsertWithoutIntoGivesTheNewIdentity()
		{
			CDatabase db = new CDatabase(NewDatabaseFile());
			Assert.True(db.OpenConnection());
			int? intFirst = db.ExecuteInsertCommand("INSERT users (first_name, last_name) VALUES ('A', 'One')");
			int? intSecond = db.ExecuteInsertCommand("INSERT users (first_name, last_name) VALUES ('B', 'Two')");

			Assert.Equal(db.GetScalarInt("SELECT id FROM users WHERE last_name = 'Two'"), intSecond);
			Assert.NotEqual(intFirst, intSecond);
			Assert.True(db.ExecuteNonQuery("DELETE users WHERE id = " + intFirst));
			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM users"));
			db.Dispose();
		}

		[Fact]
		public void DatabaseFileCopiedOutAndBackRestoresTheEarlierState()
		{
			string strFile = NewDatabaseFile();
			string strBackup = Path.Combine(Path.GetDirectoryName(strFile), "backup.sdf");
			CDatabase db = new CDatabase(strFile);
			Assert.True(db.OpenConnection());
			db.ExecuteNonQuery("INSERT INTO users (first_name, last_name) VALUES ('A', 'Before')");
			db.CloseConnection();
			File.Copy(strFile, strBackup);

			Assert.True(db.OpenConnection());
			db.ExecuteNonQuery("INSERT INTO users (first_name, last_name) VALUES ('B', 'After')");
			db.CloseConnection();
			File.Copy(strBackup, strFile, true);

			Assert.True(db.OpenConnection());
			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM users WHERE last_name = 'Before'"));
			Assert.Equal(0, db.GetScalarInt("SELECT COUNT(*) FROM users WHERE last_name = 'After'"));
			db.Dispose();
		}
	}
}
