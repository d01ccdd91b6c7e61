/*
 * Turns inscription and guard text into term and guard trees, then evaluates or matches them
 * against a binding of variable names to value strings. The constructor splits the text into
 * tokens with a regular expression, and the parse methods walk that token list through the shared
 * position index. ParseInscription reads terms joined by "+", each with an optional count.
 * ParseGuard parses by recursive descent: or binds loosest, then and, then not. Match binds
 * unbound variables by checking values against the variable types in ColouredNetData, while
 * Evaluate only substitutes bindings that already exist.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PetriNetBase.PNException;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A term of an inscription or guard: a variable or constant name, an integer or a tuple of
    /// terms. Names of declared variables are variables; other names are constants.
    /// </summary>
    internal abstract class ColouredTerm
    {
        /// <summary>
        /// The value string of the term; every variable in it must be bound.
        /// </summary>
        public abstract string Evaluate(IDictionary<string, string> binding);

        /// <summary>
        /// True if the term can have the value; unbound variables get their part of it. The
        /// binding may be changed even when false is returned.
        /// </summary>
        public abstract bool Match(string value, IDictionary<string, string> binding, ColouredNetData data);

        /// <summary>
        /// Every name in the term, variables and constants alike, from left to right, once for each
        /// occurrence.
        /// </summary>
        public abstract IEnumerable<string> Names { get; }
    }

    internal class NameTerm : ColouredTerm
    {
        private readonly string name;

        public NameTerm(string name)
        {
            this.name = name;
        }

        public override string Evaluate(IDictionary<string, string> binding)
        {
            string value;
            // An unbound name evaluates to its own text, so a constant such as red gives "red".
            return binding.TryGetValue(name, out value) ? value : name;
        }

        public override bool Match(string value, IDictionary<string, string> binding, ColouredNetData data)
        {
            string bound;
            // A name already in the binding matches only its bound value, so in (x,x) both parts
            // must be equal.
            if (binding.TryGetValue(name, out bound))
                return bound == value;
            ColouredVariable variable = data.FindVariable(name);
            // Names that are not declared variables are constants and match only their own text.
            if (variable == null)
                return name == value;
            // A variable binds only to a value its type contains: x of a type holding red, matched
            // against "red", sets binding["x"] to "red".
            if (variable.Type == null || !variable.Type.Contains(value))
                return false;
            binding[name] = value;
            return true;
        }

        public override IEnumerable<string> Names
        {
            get { yield return name; }
        }
    }

    internal class TupleTerm : ColouredTerm
    {
        private readonly List<ColouredTerm> parts;

        public TupleTerm(List<ColouredTerm> parts)
        {
            this.parts = parts;
        }

        public override string Evaluate(IDictionary<string, string> binding)
        {
            // Nested parts give nested tuples, e.g. "(a,(b,c))".
            return ColouredDescartesToken.JoinTuple(parts.Select(p => p.Evaluate(binding)));
        }

        public override bool Match(string value, IDictionary<string, string> binding, ColouredNetData data)
        {
            List<string> values = ColouredDescartesToken.SplitTuple(value);
            // A pattern (x,y) fails against "red" and against "(1,2,3)". Parts matched before a
            // failing part keep their new bindings.
            if (values == null || values.Count != parts.Count)
                return false;
            for (int i = 0; i < parts.Count; i++)
                if (!parts[i].Match(values[i], binding, data))
                    return false;
            return true;
        }

        public override IEnumerable<string> Names
        {
            get { return parts.SelectMany(p => p.Names); }
        }
    }

    /// <summary>
    /// A guard: comparisons of terms joined by and, or, not and parentheses.
    /// </summary>
    internal class ColouredGuard
    {
        /// <summary>
        /// Equal and NotEqual use left and right; And and Or use first and second; Not uses first
        /// only, with second null.
        /// </summary>
        private enum Kind { Equal, NotEqual, And, Or, Not }

        private readonly Kind kind;
        private readonly ColouredTerm left, right;
        private readonly ColouredGuard first, second;

        private ColouredGuard(Kind kind, ColouredTerm left, ColouredTerm right, ColouredGuard first, ColouredGuard second)
        {
            this.kind = kind;
            this.left = left;
            this.right = right;
            this.first = first;
            this.second = second;
        }

        public static ColouredGuard Compare(ColouredTerm left, bool equal, ColouredTerm right)
        {
            return new ColouredGuard(equal ? Kind.Equal : Kind.NotEqual, left, right, null, null);
        }

        public static ColouredGuard Combine(string op, ColouredGuard first, ColouredGuard second)
        {
            // Any op other than "and" or "or" gives Not.
            return new ColouredGuard(op == "and" ? Kind.And : op == "or" ? Kind.Or : Kind.Not, null, null, first, second);
        }

        public bool Evaluate(IDictionary<string, string> binding)
        {
            switch (kind)
            {
                case Kind.Equal:
                    // The evaluated value strings are compared, so variables must already be
                    // bound; an unbound name compares as its own text.
                    return left.Evaluate(binding) == right.Evaluate(binding);
                case Kind.NotEqual:
                    return left.Evaluate(binding) != right.Evaluate(binding);
                case Kind.And:
                    return first.Evaluate(binding) && second.Evaluate(binding);
                case Kind.Or:
                    return first.Evaluate(binding) || second.Evaluate(binding);
                default:
                    return !first.Evaluate(binding);
            }
        }

        public IEnumerable<string> Names
        {
            get
            {
                // Comparisons carry both terms; Not carries only first, so second is checked for
                // null.
                if (left != null)
                    return left.Names.Concat(right.Names);
                return second == null ? first.Names : first.Names.Concat(second.Names);
            }
        }
    }

    /// <summary>
    /// Parses inscriptions such as "2'(x,red) + y" and guards such as "x = y and not x = red".
    /// </summary>
    internal class ColouredExpression
    {
        /// <summary>
        /// The error code of the exceptions about coloured nets.
        /// </summary>
        public const int ErrorCode = 3;

        /// <summary>
        /// Each token is an integer (optionally negative), a name, "!=", or one of ( ) + , = ' and
        /// `. \G anchors each match where the previous one ended, so no text is skipped, and group
        /// 2 catches any other non-space character.
        /// </summary>
        private static readonly Regex TokenPattern = new Regex(@"\G\s*(?:(-?\d+|[A-Za-z_][A-Za-z0-9_]*|!=|[()+,='`])|(\S))");

        private readonly string text;
        private readonly string what;
        private readonly List<string> tokens = new List<string>();
        /// <summary>
        /// Index of the next unread token, advanced by every parse method.
        /// </summary>
        private int position;

        private ColouredExpression(string text, string what)
        {
            this.text = text ?? "";
            this.what = what;
            foreach (Match match in TokenPattern.Matches(this.text))
            {
                // E.g. "x * 2" fails at "*".
                if (match.Groups[2].Success)
                    throw Error("unexpected character " + match.Groups[2].Value);
                tokens.Add(match.Groups[1].Value);
            }
        }

        /// <summary>
        /// The terms of an inscription or marking with their counts; none for an empty text.
        /// </summary>
        public static List<KeyValuePair<int, ColouredTerm>> ParseInscription(string text, string what)
        {
            ColouredExpression parser = new ColouredExpression(text, what);
            List<KeyValuePair<int, ColouredTerm>> items = new List<KeyValuePair<int, ColouredTerm>>();
            while (parser.position < parser.tokens.Count)
            {
                // Every term after the first must follow a "+".
                if (items.Count > 0)
                    parser.Expect("+");
                int count = 1;
                // A count is read only when the second token is a quote, e.g. "2'(x,red)" gives
                // count 2 and a tuple term. A count of 0 is accepted, but "-1'x" and "a'x" are
                // rejected.
                if (parser.Peek(1) == "'" || parser.Peek(1) == "`")
                {
                    if (!int.TryParse(parser.Peek(0), out count) || count < 0)
                        throw parser.Error("the count " + parser.Peek(0) + " is not a whole number");
                    parser.position += 2;
                }
                items.Add(new KeyValuePair<int, ColouredTerm>(count, parser.ParseTerm()));
            }
            return items;
        }

        /// <summary>
        /// The guard of the text; null for an empty text, which is always true.
        /// </summary>
        public static ColouredGuard ParseGuard(string text, string what)
        {
            ColouredExpression parser = new ColouredExpression(text, what);
            // Text with no tokens, including whitespace alone, gives null.
            if (parser.tokens.Count == 0)
                return null;
            ColouredGuard guard = parser.ParseOr();
            // Tokens left after a complete guard are rejected, e.g. "x = y z".
            if (parser.position < parser.tokens.Count)
                throw parser.Error("unexpected " + parser.Peek(0));
            return guard;
        }

        private PetriNetException Error(string detail)
        {
            return new PetriNetException(ErrorCode, string.Format("Invalid {0} \"{1}\": {2}.", what, text, detail));
        }

        private string Peek(int ahead)
        {
            // Null past the end; error messages show that as "the end".
            return position + ahead < tokens.Count ? tokens[position + ahead] : null;
        }

        private void Expect(string token)
        {
            if (Peek(0) != token)
                throw Error(string.Format("expected {0} instead of {1}", token, Peek(0) ?? "the end"));
            position++;
        }

        private ColouredTerm ParseTerm()
        {
            string token = Peek(0);
            if (token == null)
                throw Error("a term is missing at the end");
            position++;
            if (token != "(")
            {
                // Only a name or an integer can start a term, so operators such as "+" or "=" are
                // rejected here.
                if (!char.IsLetterOrDigit(token[0]) && token[0] != '_' && token[0] != '-')
                    throw Error("unexpected " + token);
                return new NameTerm(token);
            }
            List<ColouredTerm> parts = new List<ColouredTerm> { ParseTerm() };
            while (Peek(0) == ",")
            {
                position++;
                parts.Add(ParseTerm());
            }
            Expect(")");
            // A single parenthesised term such as "(x)" is x itself, not a one-part tuple.
            return parts.Count == 1 ? parts[0] : new TupleTerm(parts);
        }

        private ColouredGuard ParseOr()
        {
            ColouredGuard guard = ParseAnd();
            // Chains group to the left, and and binds tighter: "a = b or c = d and e = f" is a = b
            // or (c = d and e = f).
            while (Peek(0) == "or")
            {
                position++;
                guard = ColouredGuard.Combine("or", guard, ParseAnd());
            }
            return guard;
        }

        private ColouredGuard ParseAnd()
        {
            ColouredGuard guard = ParseNot();
            while (Peek(0) == "and")
            {
                position++;
                guard = ColouredGuard.Combine("and", guard, ParseNot());
            }
            return guard;
        }

        private ColouredGuard ParseNot()
        {
            if (Peek(0) == "not")
            {
                position++;
                // not covers only the next not, comparison or parenthesised guard, so "not x = y
                // and z = w" is (not x = y) and z = w.
                return ColouredGuard.Combine("not", ParseNot(), null);
            }
            // Saved so that a failed attempt to read a comparison can be rolled back.
            int start = position;
            try
            {
                ColouredTerm left = ParseTerm();
                string op = Peek(0);
                if (op != "=" && op != "!=")
                    throw Error(string.Format("expected = or != instead of {0}", op ?? "the end"));
                position++;
                return ColouredGuard.Compare(left, op == "=", ParseTerm());
            }
            catch (PetriNetException)
            {
                // Not a comparison: a parenthesised guard, such as (x = y or x = red).
                if (start >= tokens.Count || tokens[start] != "(")
                    throw;
                // For "(x = y or x = red)", ParseTerm reads "(x" and then finds "=" where it needs
                // "," or ")", so parsing restarts after the parenthesis as a whole guard. "(x,y) =
                // z" still parses as a tuple comparison on the first try. If this second attempt
                // also fails, its exception propagates.
                position = start + 1;
                ColouredGuard inner = ParseOr();
                Expect(")");
                return inner;
            }
        }
    }
}
