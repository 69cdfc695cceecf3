/*
 * Two database kinds, each tagged by ValueAttribute with a framework schema type name.
 */
using DataQuicker.Framework;

namespace DataQuicker.Tool
{
	/// <summary>
	/// Db type.
	/// </summary>
	public enum DbType
	{
		[ValueAttribute("DataQuicker.Framework.SqlDbSchema")]MSSQL,
		[ValueAttribute("DataQuicker.Framework.JetDbSchema")]Access
    }
}
