/*
 * Checks that assigning values to Suppliers fields is validated when the assignment happens. A
 * malformed email, an out-of-range value and strings too long for their columns must each raise
 * DQException.
 */
using System;
using NUnit.Framework;
using DataQuicker.Framework;

namespace DataQuicker.Access.Demo
{
	[TestFixture]
	public class ValidatorTest
	{
		[SetUp]
		public void Initialize()
		{
			DataQuicker.Framework.Configuration.Initialize();
		}
		
		[Test]
		public void TestValidate()
		{
			Suppliers supplier = Suppliers.CreateInstance();

			try
			{
				supplier.Email += "asdasdasd";
				Assert.Fail("Here should be thrown exception. Because we have set ValidateAttribute on Email property.");
			}
			catch(DQException)
			{
			}

			try
			{
				// 101 is the smallest integer above the allowed range.
				supplier.Range += 101;
				Assert.Fail("Here should be thrown exception. Because we have set ValidateAttribute on Range property. The valid value is 0-100.");
			}
			catch (DQException)
			{}
		}

		[Test]
		public void TestMaxLength()
		{
			string str = "";
			int count = 100;
			// The loop runs 100 times and appends 12 characters each pass, so str ends at 1200
			// characters, far beyond either column limit.
			while (count-- > 0)
				str += "DataQuicker\n";

			// set the too long value for "Email" property
			Suppliers supplier = Suppliers.CreateInstance();
			try
			{
				supplier.Email += str;
				Assert.Fail("Here should be thrown exception. Based on the database design, the max length of column Email is 63.");
			}
			catch(DQException)
			{
			}

			// set the too long value for "Address" property
			supplier = Suppliers.CreateInstance();
			try
			{
				supplier.Address += str;
				Assert.Fail("Here should be thrown exception. Based on the database design, the max length of column Email is 60.");
			}
			catch (DQException)
			{}
		}
	}
}
