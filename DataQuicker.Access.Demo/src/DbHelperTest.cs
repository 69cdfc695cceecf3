namespace DataQuicker.Access.Demo
{
    using System.Data;
    using NUnit.Framework;
    using DataQuicker.Framework;

    /// <summary>
    /// Test class: the Test method will be detected by nunit-gui.
    /// </summary>
    [TestFixture]
    public class DbHelperTest
    {
        /// <summary>
        /// Call configuration initialize to load the configuration file and persistences parameter.
        /// </summary>
        [SetUp]
        public void Initialize()
        {
            Configuration.Initialize(); 
        }

        /// <summary>
        /// Executes ExecuteNonQuery test.
        /// </summary>
        [Test]
        public void TestExecuteNonQuery()
        {
            JetProvider provider = new JetProvider();
            // This change is committed immediately. The assertion needs an order with OrderID 830
            // to exist.
            string sql = "UPDATE Orders SET EmployeeID=5 WHERE OrderID=830";
            int rowAffected = DbHelper.ExecuteNonQuery(provider, CommandType.Text, sql);
            Assert.IsTrue(rowAffected != 0);
        }

        /// <summary>
        ///  Executes ExecuteDataTable test.
        /// </summary>
        [Test]
        public void TestExecuteDataTable()
        {
            JetProvider provider = new JetProvider();
            string sql = "SELECT * FROM Orders WHERE OrderID=810";
            DataTable dt = DbHelper.ExecuteDataTable(provider, CommandType.Text, sql);
            Assert.IsTrue(dt.Rows.Count != 0);
        }
        
        /// <summary>
        /// Executes ExecuteScalar test.
        /// </summary>
        [Test]
        public void TestExecuteScalar()
        {
            JetProvider provider = new JetProvider();
            // ExecuteScalar returns the first column of the first row, which is why OrderID is
            // listed before *.
            string sql = "SELECT OrderID, * FROM Orders WHERE OrderID=100";
            object result = DbHelper.ExecuteScalar(provider, CommandType.Text, sql);
            // The cast requires the scalar to come back as a boxed int.
            Assert.IsTrue((int)result == 100);
        }
    }
}
