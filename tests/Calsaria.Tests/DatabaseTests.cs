/*
 * Exercises the database layer: creating a database and bringing it to its current version,
 * running XML update scripts whose commands depend on whether a query finds a record, and picking
 * up an ad hoc update file from a directory. The private helpers give each test its own database
 * file and build the script text. The first and last tests also use the default database, which
 * the module initializer deletes before any test runs.
 */
using System;
using System.IO;
using Calsaria.Mts.Database;
using Xunit;

namespace Calsaria.Tests
{
	public class DatabaseTests
	{
		/// <summary>
		/// Before any test: the test host's database, which an earlier run may have left under
		/// CommonApplicationData, is removed, so the suite creates it anew from the current scripts.
		/// </summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void RemoveTheDatabaseOfAnEarlierRun()
		{
			if (File.Exists(CDatabase.DatabaseFile))
				File.Delete(CDatabase.DatabaseFile);
		}

		/// <summary>
		/// Each call makes a separate directory named by a GUID in its 32-hex-digit "N" form, so
		/// tests never share a database. Only the directory is created here, not the file.
		/// </summary>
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

		/// <summary>
		/// A null strCondition leaves out the conditions element. For example, ("record_exists",
		/// "SELECT 1", "UPDATE t") gives
		/// &lt;database_command&gt;&lt;conditions&gt;&lt;record_exists&gt;SELECT
		/// 1&lt;/record_exists&gt;&lt;/conditions&gt;&lt;sql_command&gt;UPDATE
		/// t&lt;/sql_command&gt;&lt;/database_command&gt;. The SQL is pasted in unescaped, so it
		/// must not contain XML markup characters.
		/// </summary>
		private static string Command(string strCondition, string strConditionSql, string strSql)
		{
			string strConditions = strCondition == null ? "" : "<conditions><" + strCondition + ">" + strConditionSql + "</" + strCondition + "></conditions>";
			return "<database_command>" + strConditions + "<sql_command>" + strSql + "</sql_command></database_command>";
		}

		[Fact]
		public void FirstStartCreatesTheDatabaseAndBringsItToTheCurrentVersion()
		{
			Assert.True(new CDatabase().UpdateDatabase());
			Assert.Equal(1, CDatabase.DatabaseVersion());

			CDatabase db = new CDatabase(NewDatabaseFile());
			Assert.True(db.UpdateDatabase());
			Assert.True(db.OpenConnection());
			Assert.Equal(1, db.GetDatabaseVersion());
			// the figure templates the selector offers: each with its layout image, each figure
			// (children of the coplanarity templates too) with its assessments
			Assert.Equal(30, db.GetScalarInt("SELECT COUNT(*) FROM measurement_figures WHERE id_measurement IS NULL AND id_parent_figure IS NULL AND layout_image IS NOT NULL"));
			// Every template figure, whether top-level or a child, needs at least one row in
			// figure_assessments.
			Assert.Equal(0, db.GetScalarInt("SELECT COUNT(*) FROM measurement_figures WHERE id_measurement IS NULL AND id NOT IN (SELECT id_figure FROM figure_assessments)"));
			Assert.Equal(43, db.GetScalarInt("SELECT COUNT(*) FROM assessment_types"));
			// the bases the U-Jack proposal offers (Calsaria, Flex 70-270, Flex 50-300), the
			// measuring-beam proposal the Calsaria ones
			Assert.Equal(3, db.GetScalarInt("SELECT COUNT(DISTINCT base_type) FROM measurement_bases WHERE base_type IN (4, 6, 7) AND min_step_length < max_step_length"));
			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM report_configs WHERE is_built_in = 1"));
			db.Dispose();
		}

		[Fact]
		public void UpdateScriptRunsOrSkipsCommandsByTheirConditions()
		{
			CDatabase db = new CDatabase(NewDatabaseFile());
			Assert.True(db.OpenConnection());
			string strAda = "SELECT id FROM users WHERE last_name = 'Ada'";
			// Trace: the first insert runs because no Ada exists yet, and the second is skipped
			// because the first created one. The third is skipped because no Nobody exists. The
			// fourth runs because Ada now exists. This gives the counts 1, 0 and 1 checked below.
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
		public void UpdateScriptWithAFailingCommandFails()
		{
			CDatabase db = new CDatabase(NewDatabaseFile());
			Assert.True(db.OpenConnection());
			// The first command fails on a missing table. Only the overall false result is
			// checked, not whether the second command ran.
			string strScript = Script(
				Command(null, null, "INSERT INTO no_such_table (first_name) VALUES ('A')"),
				Command(null, null, "INSERT INTO users (first_name, last_name) VALUES ('B', 'After')"));

			// the failure is reported, so the caller rolls the update back
			Assert.False(new CUpdateScriptProcessor(db).ProcessScript(strScript));
			db.Dispose();
		}

		[Fact]
		public void AdHocSqlUpdateFileIsRunOnceAndRemoved()
		{
			// The name is unique so that the count below finds only this run's row, even though
			// the default database keeps rows from other tests.
			string strName = "AdHoc" + Guid.NewGuid().ToString("N");
			// Only the unique directory is used here; no database file is created in it.
			string strDirectory = Path.GetDirectoryName(NewDatabaseFile());
			string strFile = Path.Combine(strDirectory, "sql_update_ad_hoc.xml");
			string strOther = Path.Combine(strDirectory, "notes.xml");
			string strScript = Script(Command(null, null, "INSERT INTO users (first_name, last_name) VALUES ('X', '" + strName + "')"));
			File.WriteAllText(strFile, strScript);
			File.WriteAllText(strOther, strScript);

			CAdHocFileProcessor objProcessor = new CAdHocFileProcessor();
			objProcessor.ProcessFile(strFile);
			// This file has the same content, but its name does not start with sql_update.
			objProcessor.ProcessFile(strOther);

			Assert.False(File.Exists(strFile));
			// a file not named sql_update* is neither run nor removed
			Assert.True(File.Exists(strOther));
			// The processor writes to the default database, so the row is read back from there
			// rather than from the temporary directory.
			CDatabase db = new CDatabase();
			Assert.True(db.OpenConnection());
			Assert.Equal(1, db.GetScalarInt("SELECT COUNT(*) FROM users WHERE last_name = '" + strName + "'"));
			db.Dispose();
		}
	}
}

namespace System.Runtime.CompilerServices
{
	// the compiler's module initializer attribute, which .NET Framework 4.8 does not hold
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute { }
}
