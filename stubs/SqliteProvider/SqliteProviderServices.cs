// Stand-in for an Entity Framework 6 provider for SQLite (none is served here), over Mono.Data.Sqlite.
// It turns only the command trees that Valdatia's controllers produce into SQLite SQL; every value
// goes in as a command parameter, and any other node fails at once with an exception naming it.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using Mono.Data.Sqlite;

namespace Valdatia
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new SqliteCommand();
            foreach (var parametro in commandTree.Parameters)
            {
                command.Parameters.Add(new SqliteParameter(parametro.Key));
            }
            command.CommandText = new SqliteSql(command).Generate(commandTree);
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "3";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteManifest();
        }
    }

    // The store types the SSDL uses: int, text and datetime.
    public class SqliteManifest : DbXmlEnabledProviderManifest
    {
        const string Xml = @"<ProviderManifest Namespace='SQLite' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>
<Type Name='int' PrimitiveTypeKind='Int32' />
<Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength Minimum='1' Maximum='2147483647' DefaultValue='2147483647' Constant='false' />
<Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>
<Type Name='datetime' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision DefaultValue='3' Constant='true' /></FacetDescriptions></Type>
</Types></ProviderManifest>";

        public SqliteManifest() : base(XmlReader.Create(new StringReader(Xml)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var tipo = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            return tipo.PrimitiveTypeKind == PrimitiveTypeKind.String ? TypeUsage.CreateStringTypeUsage(tipo, true, false) : TypeUsage.CreateDefaultTypeUsage(tipo);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            throw new NotSupportedException("GetStoreType");
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            return null;
        }
    }

    // Writes the SQL of one command tree; constants become parameters c0, c1, ... of the command.
    class SqliteSql
    {
        readonly SqliteCommand command;
        readonly Dictionary<string, string> alias = new Dictionary<string, string>();
        bool dml;

        public SqliteSql(SqliteCommand command)
        {
            this.command = command;
        }

        public string Generate(DbCommandTree tree)
        {
            dml = !(tree is DbQueryCommandTree);
            if (tree is DbQueryCommandTree query)
            {
                return Select(query.Query);
            }
            if (tree is DbInsertCommandTree insert)
            {
                var sets = insert.SetClauses.Cast<DbSetClause>().ToList();
                return "INSERT INTO " + Table(insert.Target) + " (" + string.Join(", ", sets.Select(s => Expr(s.Property)))
                    + ") VALUES (" + string.Join(", ", sets.Select(s => Expr(s.Value))) + ")" + Returning(insert.Returning);
            }
            if (tree is DbUpdateCommandTree update)
            {
                return "UPDATE " + Table(update.Target) + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(s => Expr(s.Property) + " = " + Expr(s.Value)))
                    + " WHERE " + Expr(update.Predicate) + Returning(update.Returning);
            }
            if (tree is DbDeleteCommandTree delete)
            {
                return "DELETE FROM " + Table(delete.Target) + " WHERE " + Expr(delete.Predicate);
            }
            throw new NotSupportedException(tree.GetType().Name);
        }

        string Table(DbExpressionBinding target)
        {
            return "\"" + ((DbScanExpression)target.Expression).Target.Name + "\"";
        }

        string Returning(DbExpression returning)
        {
            return returning == null ? "" : " RETURNING " + Columns(returning);
        }

        string Select(DbExpression e)
        {
            if (e.ExpressionKind != DbExpressionKind.Project)
            {
                throw new NotSupportedException(e.ExpressionKind.ToString());
            }
            var project = (DbProjectExpression)e;
            string from = From(project.Input.Expression, project.Input.VariableName);
            return "SELECT " + Columns(project.Projection) + " FROM " + from;
        }

        string Columns(DbExpression e)
        {
            var fila = (DbNewInstanceExpression)e;
            var nombres = ((RowType)fila.ResultType.EdmType).Properties;
            return string.Join(", ", fila.Arguments.Select((a, i) => Expr(a) + " AS \"" + nombres[i].Name + "\""));
        }

        // The FROM clause of a relational node known outside by the given name.
        string From(DbExpression e, string name)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return "\"" + ((DbScanExpression)e).Target.Name + "\" AS \"" + name + "\"";
                case DbExpressionKind.LeftOuterJoin:
                    var join = (DbJoinExpression)e;
                    return From(join.Left.Expression, join.Left.VariableName) + " LEFT JOIN "
                        + From(join.Right.Expression, join.Right.VariableName) + " ON " + Expr(join.JoinCondition);
                case DbExpressionKind.Filter:
                    var filter = (DbFilterExpression)e;
                    alias[name] = filter.Input.VariableName;
                    return From(filter.Input.Expression, filter.Input.VariableName) + " WHERE " + Expr(filter.Predicate);
                case DbExpressionKind.Limit:
                    var limit = (DbLimitExpression)e;
                    return From(limit.Argument, name) + " LIMIT " + Expr(limit.Limit);
            }
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        string Expr(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    // A column reached through join variables belongs to the innermost extent.
                    var property = (DbPropertyExpression)e;
                    string column = "\"" + property.Property.Name + "\"";
                    if (dml)
                    {
                        return column;
                    }
                    string name = property.Instance is DbPropertyExpression inner ? inner.Property.Name : ((DbVariableReferenceExpression)property.Instance).VariableName;
                    while (alias.ContainsKey(name))
                    {
                        name = alias[name];
                    }
                    return "\"" + name + "\"." + column;
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Constant:
                    string parametro = "c" + command.Parameters.Count;
                    command.Parameters.Add(new SqliteParameter(parametro, ((DbConstantExpression)e).Value));
                    return "@" + parametro;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.IsNull:
                    return "(" + Expr(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Equals:
                    var comparison = (DbComparisonExpression)e;
                    return "(" + Expr(comparison.Left) + " = " + Expr(comparison.Right) + ")";
                case DbExpressionKind.And:
                    var and = (DbAndExpression)e;
                    return "(" + Expr(and.Left) + " AND " + Expr(and.Right) + ")";
                case DbExpressionKind.Or:
                    var or = (DbOrExpression)e;
                    return "(" + Expr(or.Left) + " OR " + Expr(or.Right) + ")";
            }
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }
    }
}
