// Stand-in for an Entity Framework 6 provider for MariaDB, which no registry here serves.
// EF6's own SQL Server provider writes the SQL; this turns it into MariaDB's dialect
// and runs it through MySqlConnector.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Stubs
{
    public class MariaDbProviderServices : DbProviderServices
    {
        public static readonly MariaDbProviderServices Instance = new MariaDbProviderServices();

        /// <summary>
        /// The connection is ignored and the token is always "2008", where a real EF6 provider
        /// reads it from the server.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var sqlCommand = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var sql = sqlCommand.CommandText.Replace("[dbo].", "");
            sql = Regex.Replace(sql, @"\[([^\]]*)\]", "`$1`");
            sql = Regex.Replace(sql, @"^DELETE ", "DELETE FROM ");
            sql = sql.Replace("@@ROWCOUNT", "ROW_COUNT()").Replace("scope_identity()", "LAST_INSERT_ID()");
            sql = Regex.Replace(sql, @"^(INSERT .*?)\s+SELECT ", "$1;\nSELECT ", RegexOptions.Singleline);
            sql = Regex.Replace(sql, @"^SELECT TOP \((\d+)\)(.*)$", "SELECT$2 LIMIT $1", RegexOptions.Singleline);
            var command = new MySqlCommand(sql);
            foreach (DbParameter parameter in sqlCommand.Parameters)
            {
                command.Parameters.Add(new MySqlParameter { ParameterName = parameter.ParameterName, DbType = parameter.DbType, Value = parameter.Value });
            }
            return CreateCommandDefinition(command);
        }
    }
}
