// Stands in for SQL Server's T-SQL dialect: turns the T-SQL constructs the module uses into SQLite, one statement at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
    /// <summary>
    /// One T-SQL token: a quoted string, a number, a word or a symbol, and whether white space came before it.
    /// </summary>
    internal sealed class Token
    {
        public readonly string Text;
        public readonly bool Space;

        public Token(string text, bool space)
        {
            Text = text;
            Space = space;
        }

        public bool Is(string text) => string.Equals(Text, text, StringComparison.OrdinalIgnoreCase);

        public bool IsString => Text[0] == '\'';
    }

    /// <summary>
    /// The adapter from T-SQL to SQLite. It knows exactly the constructs of the module's SQL:
    /// STUFF((SELECT DISTINCT ',' + x FROM ... FOR XML PATH('')),1,1,''), GENEALOGY_LEVEL_DESCRIPTIONS(key),
    /// CONVERT(INT|VARCHAR, x), ISNULL(a, b), '+' beside a string, SELECT TOP n and (source) alias PIVOT (agg(value) FOR field IN (...)) AS alias.
    /// </summary>
    internal static class TSql
    {
        /// <summary>
        /// Splits T-SQL into tokens ("42SELECT" gives 42 and SELECT, as in SQL Server).
        /// </summary>
        public static List<Token> Lex(string sql)
        {
            var tokens = new List<Token>();
            bool space = false;
            for (int i = 0; i < sql.Length;)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    space = true;
                    i++;
                    continue;
                }
                int j = i + 1;
                if (c == '\'')
                {
                    while (j < sql.Length && (sql[j] != '\'' || (j + 1 < sql.Length && sql[j + 1] == '\'')))
                        j += sql[j] == '\'' ? 2 : 1;
                    j = Math.Min(j + 1, sql.Length);
                }
                else if (char.IsDigit(c))
                    while (j < sql.Length && (char.IsDigit(sql[j]) || sql[j] == '.'))
                        j++;
                else if (IsWordChar(c))
                    while (j < sql.Length && IsWordChar(sql[j]))
                        j++;
                else if ((c == '<' || c == '>' || c == '!') && j < sql.Length && (sql[j] == '=' || sql[j] == '>'))
                    j++;
                tokens.Add(new Token(sql.Substring(i, j - i), space));
                space = false;
                i = j;
            }
            return tokens;
        }

        /// <summary>
        /// The SQLite text of one T-SQL statement (or of the query of an IF EXISTS).
        /// </summary>
        public static string ToSqlite(List<Token> statement)
        {
            var t = new List<Token>(statement);
            Stuff(t);
            TableFunction(t);
            Convert(t);
            Top(t);
            Pivot(t);
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Is("ISNULL") && At(t, i + 1, "("))
                    t[i] = new Token("IFNULL", t[i].Space);
                else if (t[i].Is("+") && ((i > 0 && t[i - 1].IsString) || (i + 1 < t.Count && t[i + 1].IsString)))
                    t[i] = new Token("||", true);
            }
            return Text(t, 0, t.Count - 1).Trim();
        }

        /// <summary>
        /// Index of the ")" that closes the "(" at open.
        /// </summary>
        public static int Close(List<Token> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Is("("))
                    depth++;
                else if (t[i].Is(")") && --depth == 0)
                    return i;
            }
            throw new InvalidOperationException("Unbalanced parentheses.");
        }

        #region Rewrites
        // STUFF((SELECT DISTINCT ',' + x FROM ... FOR XML PATH('')),1,1,'') -> (SELECT group_concat(DISTINCT x) FROM ...)
        private static void Stuff(List<Token> t)
        {
            int i;
            while ((i = Find(t, k => t[k].Is("STUFF") && At(t, k + 1, "(") && At(t, k + 2, "(") && At(t, k + 3, "SELECT")
                                     && At(t, k + 4, "DISTINCT") && k + 6 < t.Count && t[k + 5].IsString && t[k + 6].Is("+"))) >= 0)
            {
                int inner = Close(t, i + 2), outer = Close(t, i + 1);
                int from = FindAtDepth(t, i + 7, inner, "FROM");
                Replace(t, i, outer, "(SELECT group_concat(DISTINCT " + Text(t, i + 7, from - 1) + ")" + Text(t, from, inner - 7) + ")");
            }
        }

        // GENEALOGY_LEVEL_DESCRIPTIONS(key) -> (SELECT * FROM GENEALOGY_LEVEL_DESCRIPTIONS WHERE GENO_KEY = (key)), on the view of Functions.sql
        private static void TableFunction(List<Token> t)
        {
            int i;
            while ((i = Find(t, k => t[k].Is("GENEALOGY_LEVEL_DESCRIPTIONS") && At(t, k + 1, "("))) >= 0)
            {
                int close = Close(t, i + 1);
                Replace(t, i, close, "(SELECT * FROM GENEALOGY_LEVEL_DESCRIPTIONS WHERE GENO_KEY = (" + Text(t, i + 2, close - 1) + "))");
            }
        }

        // CONVERT(INT, x) -> CAST(x AS INTEGER); CONVERT(VARCHAR, x) -> CAST(x AS TEXT)
        private static void Convert(List<Token> t)
        {
            int i;
            while ((i = Find(t, k => t[k].Is("CONVERT") && At(t, k + 1, "(") && At(t, k + 3, ","))) >= 0)
            {
                int close = Close(t, i + 1);
                Replace(t, i, close, "CAST(" + Text(t, i + 4, close - 1) + " AS " + (t[i + 2].Is("INT") ? "INTEGER" : "TEXT") + ")");
            }
        }

        // SELECT TOP n ... -> SELECT * FROM (SELECT ... LIMIT n), up to the end of that SELECT (its ")" or the UNION after it)
        private static void Top(List<Token> t)
        {
            int i;
            while ((i = Find(t, k => t[k].Is("SELECT") && At(t, k + 1, "TOP"))) >= 0)
            {
                int end = i + 3, depth = 0;
                for (; end < t.Count; end++)
                {
                    if (t[end].Is("("))
                        depth++;
                    else if (t[end].Is(")") && depth-- == 0)
                        break;
                    else if (depth == 0 && (t[end].Is("UNION") || t[end].Is("EXCEPT") || t[end].Is("INTERSECT")))
                        break;
                }
                Replace(t, i, end - 1, "SELECT * FROM (SELECT " + Text(t, i + 3, end - 1) + " LIMIT " + t[i + 2].Text + ")");
            }
        }

        // (source) alias PIVOT (agg(value) FOR field IN (a, b)) AS pvt
        //   -> (SELECT others, agg(CASE WHEN field = 'a' THEN value END) AS a, ... FROM (source) AS alias GROUP BY others) AS pvt
        // where others are the columns of the source's select list other than value and field.
        private static void Pivot(List<Token> t)
        {
            int p;
            while ((p = Find(t, k => t[k].Is("PIVOT"))) >= 0)
            {
                int open = Open(t, p - 2), close = Close(t, p + 1);
                string agg = t[p + 2].Text, value = t[p + 4].Text, field = t[p + 7].Text;
                List<string> pivoted = Items(t, p + 10, Close(t, p + 9) - 1).Select(item => item.Last().Text).ToList();
                int from = FindAtDepth(t, open + 2, p - 2, "FROM");
                List<string> others = Items(t, open + 2, from - 1).Select(item => item.Last().Text)
                    .Where(name => !name.Equals(value, StringComparison.OrdinalIgnoreCase) && !name.Equals(field, StringComparison.OrdinalIgnoreCase)).ToList();
                int last = close + (At(t, close + 1, "AS") ? 2 : 1);
                string group = string.Join(", ", others);
                string columns = string.Join(", ", pivoted.Select(c => agg + "(CASE WHEN " + field + " = '" + c + "' THEN " + value + " END) AS " + c));
                Replace(t, open, last, "(SELECT " + group + ", " + columns + " FROM " + Text(t, open, p - 2) + " AS " + t[p - 1].Text
                                       + " GROUP BY " + group + ") AS " + t[last].Text);
            }
        }
        #endregion

        #region Token helpers
        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';

        private static bool At(List<Token> t, int i, string text) => i < t.Count && t[i].Is(text);

        private static int Find(List<Token> t, Func<int, bool> match)
        {
            for (int i = 0; i < t.Count; i++)
                if (match(i))
                    return i;
            return -1;
        }

        private static int Open(List<Token> t, int close)
        {
            int depth = 0;
            for (int i = close; i >= 0; i--)
            {
                if (t[i].Is(")"))
                    depth++;
                else if (t[i].Is("(") && --depth == 0)
                    return i;
            }
            throw new InvalidOperationException("Unbalanced parentheses.");
        }

        // Index of the keyword in [start, end] outside any parentheses opened after start.
        private static int FindAtDepth(List<Token> t, int start, int end, string keyword)
        {
            int depth = 0;
            for (int i = start; i <= end; i++)
            {
                if (t[i].Is("("))
                    depth++;
                else if (t[i].Is(")"))
                    depth--;
                else if (depth == 0 && t[i].Is(keyword))
                    return i;
            }
            throw new InvalidOperationException(keyword + " expected.");
        }

        // The comma-separated items of [start, end], skipping a leading DISTINCT.
        private static List<List<Token>> Items(List<Token> t, int start, int end)
        {
            var items = new List<List<Token>> { new List<Token>() };
            int depth = 0;
            for (int i = t[start].Is("DISTINCT") ? start + 1 : start; i <= end; i++)
            {
                if (t[i].Is("("))
                    depth++;
                else if (t[i].Is(")"))
                    depth--;
                if (depth == 0 && t[i].Is(","))
                    items.Add(new List<Token>());
                else
                    items[items.Count - 1].Add(t[i]);
            }
            return items;
        }

        private static string Text(List<Token> t, int start, int end)
        {
            var text = new StringBuilder();
            for (int i = start; i <= end; i++)
                text.Append(t[i].Space ? " " : "").Append(t[i].Text);
            return text.ToString();
        }

        private static void Replace(List<Token> t, int start, int end, string sql)
        {
            List<Token> tokens = Lex(sql);
            tokens[0] = new Token(tokens[0].Text, true);
            t.RemoveRange(start, end - start + 1);
            t.InsertRange(start, tokens);
        }
        #endregion
    }
}
