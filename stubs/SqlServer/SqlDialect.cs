// Part of the SQL Server stand-in: rewrites the T-SQL that the program sends into SQLite's
// dialect. Only what the program's SQL uses is rewritten.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class SqlDialect
    {
        private const char Mark = '\u0001';
        private const RegexOptions Options = RegexOptions.IgnoreCase;

        /// <summary>
        /// Splits a batch into its statements at semicolons outside string literals.
        /// </summary>
        public static List<string> Split(string batch)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            bool inLiteral = false;
            foreach (char c in batch)
            {
                if (c == '\'') inLiteral = !inLiteral;
                if (c == ';' && !inLiteral)
                {
                    statements.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            statements.Add(current.ToString());
            return statements.Where(s => s.Trim() != "").ToList();
        }

        /// <summary>
        /// SET statements only change session options that SQLite does not have.
        /// </summary>
        public static bool IsIgnored(string statement)
        {
            return Regex.IsMatch(statement, @"^\s*SET\s", Options);
        }

        public static string Translate(string sql)
        {
            // String literals are set aside first, so that no rewrite touches their text.
            List<string> literals = new List<string>();
            string text = Regex.Replace(sql, "'(?:[^']|'')*'", m =>
            {
                literals.Add(m.Value);
                return Mark + (literals.Count - 1).ToString() + Mark;
            });
            text = Regex.Replace(text, @"\b(\w+)\.dbo\.", "$1.", Options);
            text = Regex.Replace(text, @"=\s*ANY\s*\(", " IN (", Options);
            text = Regex.Replace(text, @"^\s*DELETE\s+(?!FROM\b)", "DELETE FROM ", Options);
            text = Regex.Replace(text, @"SCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY", "last_insert_rowid()", Options);
            text = UnwrapUnionSelects(text);
            text = JoinStrings(text);
            text = MoveTopToLimit(text);
            text = Regex.Replace(text, @"\bGETDATE\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f','now','localtime')", Options);
            return Regex.Replace(text, Mark + @"(\d+)" + Mark, m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>
        /// "UNION (SELECT ...)" becomes "UNION SELECT ...".
        /// </summary>
        private static string UnwrapUnionSelects(string text)
        {
            Match match;
            while ((match = Regex.Match(text, @"\bUNION\s*(\()\s*SELECT\b", Options)).Success)
            {
                int open = match.Groups[1].Index;
                int close = ClosingParenthesis(text, open + 1);
                text = text.Substring(0, open) + " " + text.Substring(open + 1, close - open - 1) + " " + text.Substring(Math.Min(close + 1, text.Length));
            }
            return text;
        }

        /// <summary>
        /// A "+" beside a string literal or a CAST(... AS varchar/char) joins strings: "||".
        /// </summary>
        private static string JoinStrings(string text)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '+' && (IsStringBefore(text, i) || IsStringAfter(text, i)))
                {
                    result.Append("||");
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }

        private static bool IsStringBefore(string text, int plus)
        {
            int i = plus - 1;
            while (i >= 0 && char.IsWhiteSpace(text[i])) i--;
            if (i < 0) return false;
            if (text[i] == Mark) return true;
            if (text[i] != ')') return false;
            int depth = 0;
            for (int j = i; j >= 0; j--)
            {
                if (text[j] == ')') depth++;
                if (text[j] == '(' && --depth == 0)
                {
                    return Regex.IsMatch(text.Substring(0, j), @"\bCAST\s*$", Options) && IsCastToString(text.Substring(j, i - j + 1));
                }
            }
            return false;
        }

        private static bool IsStringAfter(string text, int plus)
        {
            string rest = text.Substring(plus + 1).TrimStart();
            if (rest.Length > 0 && rest[0] == Mark) return true;
            Match cast = Regex.Match(rest, @"^CAST\s*(\()", Options);
            if (!cast.Success) return false;
            int open = cast.Groups[1].Index;
            return IsCastToString(rest.Substring(open, ClosingParenthesis(rest, open + 1) - open + 1));
        }

        private static bool IsCastToString(string arguments)
        {
            return Regex.IsMatch(arguments, @"\bAS\s+N?(VAR)?CHAR\b", Options);
        }

        /// <summary>
        /// "SELECT TOP n ..." becomes "SELECT ... LIMIT n", the LIMIT placed where that SELECT
        /// ends: at the parenthesis that closes it, or at the end of the statement.
        /// </summary>
        private static string MoveTopToLimit(string text)
        {
            MatchCollection matches = Regex.Matches(text, @"\bSELECT\s+(TOP\s+(\d+)\s+)", Options);
            for (int m = matches.Count - 1; m >= 0; m--)
            {
                Group top = matches[m].Groups[1];
                int end = ClosingParenthesis(text, top.Index + top.Length);
                text = text.Substring(0, end) + " LIMIT " + matches[m].Groups[2].Value + " " + text.Substring(end);
                text = text.Remove(top.Index, top.Length);
            }
            return text;
        }

        /// <summary>
        /// The index of the parenthesis that closes the level the text is at, from start on; the
        /// text's length when none does.
        /// </summary>
        private static int ClosingParenthesis(string text, int start)
        {
            int depth = 0;
            for (int i = start; i < text.Length; i++)
            {
                if (text[i] == '(') depth++;
                if (text[i] == ')' && depth-- == 0) return i;
            }
            return text.Length;
        }
    }
}
