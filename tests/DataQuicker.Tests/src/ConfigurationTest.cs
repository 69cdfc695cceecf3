/*
 * Tests that Configuration.Initialize loads the demo settings, keeps them usable from other
 * threads and inside a web request without a session, and rejects malformed configuration with
 * DQException. SaveDirectory records the current directory before each test, and the private
 * Initialize writes a DataQuicker.config into a temporary folder and makes it current.
 * RestoreDirectory then switches back and initializes again. The tests rely on Initialize reading
 * from the current directory and on Configuration being static state that every later test sees.
 */
using System;
using System.IO;
using System.Threading;
using System.Web;
using NUnit.Framework;
using DataQuicker.Framework;
using DataQuicker.MSSQL.Demo;

namespace DataQuicker.Tests
{
	/// <summary>
	/// Configuration.Initialize and DQException, on configuration files written for each case.
	/// </summary>
	[TestFixture]
	public class ConfigurationTest
	{
		/// <summary>
		/// A valid Providers block declaring DB1 with all three attributes; cases that test a later
		/// section start with it so the provider check passes.
		/// </summary>
		private const string Provider = "<Providers><Provider Name=\"DB1\" Value=\"Data Source=localhost\" Type=\"DataQuicker.Framework.SqlProvider, DataQuicker.Framework\" /></Providers>";
		/// <summary>
		/// The directory the test started in, which holds DQExcetion.xml for the helper to copy.
		/// </summary>
		private string mBinDirectory;

		[SetUp]
		public void SaveDirectory()
		{
			// Captured before every test because the helper and the tests may change the current
			// directory.
			mBinDirectory = Environment.CurrentDirectory;
		}

		[TearDown]
		public void RestoreDirectory()
		{
			// Restoring and re-initializing puts the demo settings back into the static
			// Configuration; without it a rejected or custom configuration would carry into the
			// next test.
			Environment.CurrentDirectory = mBinDirectory;
			Configuration.Initialize();
		}

		/// <summary>
		/// Writes DataQuicker.config with the given body into a folder of its own and initializes from it.
		/// </summary>
		private void Initialize(string body)
		{
			// The same folder is reused by every case: CreateDirectory does nothing if it exists,
			// and the copy and write overwrite the earlier files.
			string directory = Path.Combine(Path.GetTempPath(), "dataquicker-configuration-test");
			Directory.CreateDirectory(directory);
			File.Copy(Path.Combine(mBinDirectory, "DQExcetion.xml"), Path.Combine(directory, "DQExcetion.xml"), true);
			// Each body follows a Language element, so every written configuration still sets the
			// language to EN.
			File.WriteAllText(Path.Combine(directory, "DataQuicker.config"), "<Configuration><Language Default=\"EN\" />" + body + "</Configuration>");
			// Initialize reads from the current directory, so this switch is what points it at the
			// file just written.
			Environment.CurrentDirectory = directory;
			Configuration.Initialize();
		}

		[Test]
		public void InitializeReadsTheDemoConfiguration()
		{
			Configuration.Initialize();
			Assert.AreEqual("EN", Configuration.Language);
			Assert.IsTrue(File.Exists(Configuration.ExceptionFileName));
			Assert.IsTrue(Directory.Exists(Configuration.LogFilePath));
			Assert.IsTrue(Configuration.IsValidateDataOnTime);
			Assert.AreEqual("DB1", Configuration.DefaultProviders.GetProviderName(typeof(SqlProvider)));
			// The demo configuration maps a default name only for SqlProvider, so asking for
			// JetProvider throws.
			DQException e = Assert.Throws<DQException>(delegate { Configuration.DefaultProviders.GetProviderName(typeof(JetProvider)); });
			Assert.AreEqual("No default provider name is declared for the provider type DataQuicker.Framework.JetProvider.", e.Message);
		}

		[Test]
		public void SettingsLoadedOnOneThreadServeTheOthers()
		{
			// A failure on a worker thread would not fail the test by itself, so each job's
			// exception is stored here and checked after Join.
			Exception error = null;
			Employees employee = null;
			// The first job loads the settings and the second only uses them. Because each thread
			// is joined before the next starts, the second job runs strictly after the load.
			ThreadStart[] jobs = { Configuration.Initialize, delegate { employee = Employees.CreateInstrance(1); Assert.AreEqual("EN", Configuration.Language); } };
			foreach(ThreadStart job in jobs)
			{
				Thread thread = new Thread(delegate() { try { job(); } catch(Exception e) { error = e; } });
				thread.Start();
				thread.Join();
				Assert.IsNull(error);
			}
			// Employee 1 exists only if the second thread's lookup worked with settings loaded on
			// the first thread.
			Assert.IsTrue(employee.Exist);
		}

		[Test]
		public void InitializeInAWebRequestWithoutSession()
		{
			// A context built from a bare request and response has no session state, which is the
			// case under test.
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
			try
			{
				Configuration.Initialize();
				Assert.AreEqual("EN", Configuration.Language);
			}
			finally
			{
				// Cleared in finally so later tests do not run under this request.
				HttpContext.Current = null;
			}
		}

		[Test]
		public void ValidateRunTimeFalseTurnsValidationOff()
		{
			// With ValidateRunTime False, Range accepts 101, the value that AssignmentIsValidated
			// shows being rejected under the demo settings.
			Initialize(Provider + "<ValidateRunTime Value=\"False\" />");
			Assert.IsFalse(Configuration.IsValidateDataOnTime);
			Suppliers supplier = Suppliers.CreateInstance();
			supplier.Range += 101;
			Assert.AreEqual(101, supplier.Range.Value);
		}

		/// <summary>
		/// Each case pairs a configuration body with part of the expected message: a Provider
		/// without Value, a default-name entry without Type, an entry naming the undeclared DB2,
		/// the same type mapped twice, an unloadable Object type, and a missing exception file.
		/// </summary>
		[TestCase("<Providers><Provider Name=\"DB1\" Type=\"DataQuicker.Framework.SqlProvider, DataQuicker.Framework\" /></Providers>", "needs the attributes Name, Value and Type")]
		[TestCase(Provider + "<ProviderDefaultName2Types><ProviderDefaultName2Type Name=\"DB1\" /></ProviderDefaultName2Types>", "needs the attributes Name and Type")]
		[TestCase(Provider + "<ProviderDefaultName2Types><ProviderDefaultName2Type Name=\"DB2\" Type=\"DataQuicker.Framework.SqlProvider, DataQuicker.Framework\" /></ProviderDefaultName2Types>", "must name a declared Provider")]
		[TestCase(Provider + "<ProviderDefaultName2Types><ProviderDefaultName2Type Name=\"DB1\" Type=\"DataQuicker.Framework.SqlProvider, DataQuicker.Framework\" /><ProviderDefaultName2Type Name=\"DB1\" Type=\"DataQuicker.Framework.SqlProvider, DataQuicker.Framework\" /></ProviderDefaultName2Types>", "has more than one default provider name")]
		[TestCase("<Objects><Object Type=\"DataQuicker.Tests.Nothing, DataQuicker.Tests\" /></Objects>", "The Object type DataQuicker.Tests.Nothing, DataQuicker.Tests cannot be loaded.")]
		[TestCase("<Exception FileName=\"missing.xml\" />", "The exception XML file missing.xml doesn't exist.")]
		public void InitializeRefusesABadConfiguration(string body, string message)
		{
			// The throw escapes from the helper's Initialize call; TearDown still restores the
			// directory and settings.
			DQException e = Assert.Throws<DQException>(delegate { Initialize(body); });
			StringAssert.Contains(message, e.Message);
		}
	}
}
