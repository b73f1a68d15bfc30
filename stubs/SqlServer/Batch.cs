// Stands in for SQL Server's batch execution: runs a T-SQL batch of the module on SQLite, statement by statement, with IF [NOT] EXISTS.
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>
    /// Runs T-SQL batches: several statements with or without separators, IF [NOT] EXISTS (query) BEGIN ... END [ELSE BEGIN ... END].
    /// </summary>
    public static class Batch
    {
        private sealed class Node
        {
            public List<Token> Statement;
            public List<Token> Condition;
            public bool Not;
            public List<Node> Then = new List<Node>();
            public List<Node> Else = new List<Node>();
        }

        /// <summary>
        /// Runs one T-SQL batch inside the transaction (null for none) and returns one table for each SELECT that ran.
        /// </summary>
        public static List<DataTable> Run(IDbConnection connection, IDbTransaction transaction, string tsql)
        {
            var tables = new List<DataTable>();
            List<Token> tokens = TSql.Lex(tsql);
            int i = 0;
            Execute(ParseBlock(tokens, ref i, false), connection, transaction, tables);
            return tables;
        }

        private static void Execute(List<Node> nodes, IDbConnection connection, IDbTransaction transaction, List<DataTable> tables)
        {
            foreach (Node node in nodes)
            {
                if (node.Statement == null && node.Condition == null)
                {
                    Execute(node.Then, connection, transaction, tables);
                    continue;
                }
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    if (node.Condition != null)
                    {
                        command.CommandText = "SELECT " + (node.Not ? "NOT " : "") + "EXISTS (" + TSql.ToSqlite(node.Condition) + ")";
                        bool holds = Convert.ToInt64(command.ExecuteScalar()) != 0;
                        Execute(holds ? node.Then : node.Else, connection, transaction, tables);
                    }
                    else if (node.Statement[0].Is("SELECT"))
                    {
                        // Any statement whose first token is SELECT adds one table to the result
                        // here, unlike SQL Server, where a SELECT that only assigns variables
                        // returns no result set.
                        command.CommandText = TSql.ToSqlite(node.Statement);
                        var table = new DataTable();
                        new SqliteDataAdapter((SqliteCommand)command).Fill(table);
                        tables.Add(table);
                    }
                    else
                    {
                        command.CommandText = TSql.ToSqlite(node.Statement);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private static List<Node> ParseBlock(List<Token> tokens, ref int i, bool untilEnd)
        {
            var nodes = new List<Node>();
            while (i < tokens.Count)
            {
                if (tokens[i].Is(";"))
                    i++;
                else if (untilEnd && tokens[i].Is("END"))
                {
                    i++;
                    return nodes;
                }
                else
                    nodes.Add(ParseNode(tokens, ref i));
            }
            if (untilEnd)
                throw new InvalidOperationException("BEGIN without END.");
            return nodes;
        }

        private static Node ParseNode(List<Token> tokens, ref int i)
        {
            var node = new Node();
            if (tokens[i].Is("IF"))
            {
                i++;
                node.Not = tokens[i].Is("NOT");
                if (node.Not)
                    i++;
                // The condition must be EXISTS or NOT EXISTS over a parenthesized query, and
                // anything else throws here, unlike SQL Server, which accepts any Boolean
                // expression after IF.
                if (!tokens[i].Is("EXISTS") || !tokens[i + 1].Is("("))
                    throw new InvalidOperationException("Only IF [NOT] EXISTS (query) is supported.");
                int close = TSql.Close(tokens, i + 1);
                node.Condition = tokens.GetRange(i + 2, close - i - 2);
                i = close + 1;
                node.Then = ParseBranch(tokens, ref i);
                if (i < tokens.Count && tokens[i].Is("ELSE"))
                {
                    i++;
                    node.Else = ParseBranch(tokens, ref i);
                }
            }
            else if (tokens[i].Is("BEGIN"))
            {
                i++;
                node.Then = ParseBlock(tokens, ref i, true);
            }
            else
            {
                int start = i, depth = 0, cases = 0;
                bool insert = tokens[i].Is("INSERT");
                for (i++; i < tokens.Count; i++)
                {
                    Token token = tokens[i];
                    if (token.Is("("))
                        depth++;
                    else if (token.Is(")"))
                        depth--;
                    else if (token.Is("CASE"))
                        cases++;
                    else if (token.Is("END") && cases > 0)
                        cases--;
                    else if (depth == 0 && cases == 0 && StartsStatement(tokens, i, insert))
                        break;
                }
                node.Statement = tokens.GetRange(start, i - start);
            }
            return node;
        }

        private static List<Node> ParseBranch(List<Token> tokens, ref int i)
        {
            if (tokens[i].Is("BEGIN"))
            {
                i++;
                return ParseBlock(tokens, ref i, true);
            }
            return new List<Node> { ParseNode(tokens, ref i) };
        }

        /// <summary>
        /// A token that ends the statement before it: a separator, a block keyword, or the first keyword of another statement
        /// (a SELECT glued to the statement before it, but not one of a UNION or of INSERT ... SELECT).
        /// </summary>
        private static bool StartsStatement(List<Token> tokens, int i, bool insert)
        {
            Token token = tokens[i], previous = tokens[i - 1];
            foreach (string keyword in new[] { ";", "IF", "BEGIN", "END", "ELSE", "INSERT", "UPDATE", "DELETE" })
                if (token.Is(keyword))
                    return true;
            return token.Is("SELECT") && !insert && !previous.Is("UNION") && !previous.Is("ALL") && !previous.Is("EXCEPT") && !previous.Is("INTERSECT");
        }
    }
}
